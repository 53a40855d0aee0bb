/*
 * Unity component holding a piece's sprite, one of five kinds numbered 1 to 5 (default Kind1), and
 * a size.
 */
using UnityEngine;

namespace Telrorex
{
	public class LevelEditorPiece : MonoBehaviour
	{
		public enum eKind
		{
			Kind1 = 1,
			Kind2 = 2,
			Kind3 = 3,
			Kind4 = 4,
			Kind5 = 5,
		}

		public UISprite m_sprite;

		public eKind	m_kind = eKind.Kind1;
		public PieceParam.eSize	m_size = PieceParam.eSize.Middle;
	}
}
