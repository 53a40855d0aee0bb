using UnityEngine;

namespace Telrorex
{
	/// <summary>
	/// The frame shown around a room item while it is being placed: sized to the item, drawn at a
	/// given depth, in one colour where the item may go and another where it may not.
	/// </summary>
	public class RoomItemCursor : MonoBehaviour
	{
		[SerializeField] private UISprite m_frameSprite;
		[SerializeField] private Color m_okColor = Color.green;
		[SerializeField] private Color m_ngColor = Color.red;

		public bool disposeOK
		{
			set { m_frameSprite.color = value ? m_okColor : m_ngColor; }
		}

		public void SetSize(Vector2 in_size)
		{
			m_frameSprite.width = Mathf.RoundToInt(in_size.x);
			m_frameSprite.height = Mathf.RoundToInt(in_size.y);
		}

		public void SetDepth(int in_depth)
		{
			m_frameSprite.depth = in_depth;
		}
	}
}
