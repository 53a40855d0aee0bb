/*
 * Provides scene-placed reference points for UI movement: two transforms that bound a rectangle,
 * plus the Y positions where things appear and leave. MoveLimit's static members read the single
 * instance's m_moveLimit, so they need a live UiPosition. Each check builds the rectangle from the
 * corners' world positions using min and max, so either corner may lie on either side. It then
 * shrinks the rectangle by the radius to keep a circle inside, or grows it to test for contact.
 */
using UnityEngine;
using Framework;

namespace Telrorex
{
	//! UIの位置を管理
	public class UiPosition : SingletonBase<UiPosition>
	{
		//! 移動制限
		[System.Serializable]
		public class MoveLimit
		{
			public static Transform leftTop     { get{ return Instance.m_moveLimit.m_leftTop; } }
			public static Transform rightBottom { get{ return Instance.m_moveLimit.m_rightBottom; } }
			
			//! 矩形内に収める
			public static Vector2 Modify(Vector2 in_position, float in_radius)
			{
				return Instance.m_moveLimit.modify(in_position, in_radius);
			}

			//! 矩形内に収める
			public static Vector2 Modify(Vector2 in_oldPosition, Vector2 in_newPosition, float in_radius)
			{
				return Instance.m_moveLimit.modify(in_oldPosition, in_newPosition, in_radius);
			}

			//! 矩形の内部にあるか
			public static bool IsInside(Vector2 in_position, float in_radius)
			{
				return Instance.m_moveLimit.is_inside(in_position, in_radius);
			}
			
			//! 矩形に接触しているか
			public static bool IsContact(Vector2 in_position, float in_radius)
			{
				return Instance.m_moveLimit.is_contact(in_position, in_radius);
			}
			
			public Transform m_leftTop;
			public Transform m_rightBottom;

			//! 矩形内に収める
			Vector2 modify(Vector2 in_position, float in_radius)
			{
				// Example: corners at x 0 and 10 with radius 1 give l = 1 and r = 9, so x = 12
				// clamps to 9. t is the smaller Y and b the larger.
				float l = Mathf.Min(m_leftTop.position.x, m_rightBottom.position.x) + in_radius;
				float r = Mathf.Max(m_leftTop.position.x, m_rightBottom.position.x) - in_radius;
				float t = Mathf.Min(m_leftTop.position.y, m_rightBottom.position.y) + in_radius;
				float b = Mathf.Max(m_leftTop.position.y, m_rightBottom.position.y) - in_radius;
				return new Vector2(Mathf.Clamp(in_position.x, l, r), Mathf.Clamp(in_position.y, t, b));
			}

			//! 矩形内に収める
			Vector2 modify(Vector2 in_oldPosition, Vector2 in_newPosition, float in_radius)
			{
				// The allowed range is widened to include the old position, so a point already
				// outside may stay put or move inward but never further out. Example: inner range
				// 1..9, old x -2, new x -5 gives l = min(-2, 1) = -2, so x becomes -2.
				float l = Mathf.Min(in_oldPosition.x, Mathf.Min(m_leftTop.position.x, m_rightBottom.position.x) + in_radius);
				float r = Mathf.Max(in_oldPosition.x, Mathf.Max(m_leftTop.position.x, m_rightBottom.position.x) - in_radius);
				float t = Mathf.Min(in_oldPosition.y, Mathf.Min(m_leftTop.position.y, m_rightBottom.position.y) + in_radius);
				float b = Mathf.Max(in_oldPosition.y, Mathf.Max(m_leftTop.position.y, m_rightBottom.position.y) - in_radius);
				return new Vector2(Mathf.Clamp(in_newPosition.x, l, r), Mathf.Clamp(in_newPosition.y, t, b));
			}

			//! 矩形の内部にあるか
			bool is_inside(Vector2 in_position, float in_radius)
			{
				float l = Mathf.Min(m_leftTop.position.x, m_rightBottom.position.x) + in_radius;
				float r = Mathf.Max(m_leftTop.position.x, m_rightBottom.position.x) - in_radius;
				float t = Mathf.Min(m_leftTop.position.y, m_rightBottom.position.y) + in_radius;
				float b = Mathf.Max(m_leftTop.position.y, m_rightBottom.position.y) - in_radius;
				return (l <= in_position.x && in_position.x <= r) && (t <= in_position.y && in_position.y <= b);
			}
			
			//! 矩形に接触しているか
			bool is_contact(Vector2 in_position, float in_radius)
			{
				// Grows the rectangle by the radius, testing each axis separately, so the corners
				// are square. For example, range 0..10 with radius 1 accepts x from -1 to 11.
				float l = Mathf.Min(m_leftTop.position.x, m_rightBottom.position.x) - in_radius;
				float r = Mathf.Max(m_leftTop.position.x, m_rightBottom.position.x) + in_radius;
				float t = Mathf.Min(m_leftTop.position.y, m_rightBottom.position.y) - in_radius;
				float b = Mathf.Max(m_leftTop.position.y, m_rightBottom.position.y) + in_radius;
				return (l <= in_position.x && in_position.x <= r) && (t <= in_position.y && in_position.y <= b);
			}
		}
		
		public MoveLimit m_moveLimit;		//!< 移動制限.

		public Transform m_appear;			//!< 出現位置.
		public Transform m_disappear;		//!< 退場位置.

		public static float appearPosY  { get{ return Instance.m_appear.transform.position.y; } }
		public static float disapperPosY{ get{ return Instance.m_disappear.transform.position.y; } }
		
		//-------------------------------------------------------

		//! 起動時のメソッド.
		protected override void OnSingletonAwake() {
		}
		
		
		//! 破棄時のメソッド.
		protected override void OnSingletonDestroy() {
		}

		void Start()
		{
		}

		//! 毎フレーム呼ばれる
		void Update()
		{
		}
	}
}
