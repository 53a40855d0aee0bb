/*
 * Provides one static cleanup that destroys the game object of each active EfcMove found, then
 * runs the PuzzleRiver and PuzzleCutScene finalization.
 */
namespace Telrorex
{
	using UnityEngine;
	using Framework;
	using System;


	////////////////////////////////////////////////////////////////////////////
	public class PuzzleCommon : MonoBehaviour {

		#region static関数
		public static void DoFinalization() {
			Array.ForEach(GameObject.FindObjectsOfType<EfcMove>(), (efc_move) => {
				GameObject.Destroy(efc_move.gameObject);
			});

			PuzzleRiver.DoFinalization();
			PuzzleCutScene.DoFinalization();
		}
		#endregion
	}
}
