/*
 * Plays the sound effect named by the argument, but only while this component is enabled.
 */
namespace Telrorex
{
	using UnityEngine;
	using Framework;


	//////////////////////////////////////////////////
	// SEを再生できるコンポーネント
	//   UIのイベントに設定するのがメイン用途
	//
	public class PlaySE : MonoBehaviour {
		public void SeReq (string in_id_name) {
			if (this.enabled) {
				SeManagerBase.Play (in_id_name);
			}
		}
	}
}
