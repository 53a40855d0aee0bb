// Engine stand-in (UnityEngine): colliders, Physics2D and Camera without any physics or rendering. Colliders keep
// enabled and size/center; Physics2D finds nothing; the camera maps screen and world points one to one.
namespace UnityEngine
{
	public class Collider : Component
	{
		[SerializeField] bool m_enabled = true;
		public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
	}

	public class BoxCollider : Collider
	{
		[SerializeField] Vector3 m_size = Vector3.one;
		[SerializeField] Vector3 m_center;
		public Vector3 size { get { return m_size; } set { m_size = value; } }
		public Vector3 center { get { return m_center; } set { m_center = value; } }
	}

	public class Collider2D : Behaviour { }

	public static class Physics2D
	{
		public static Collider2D OverlapPoint(Vector2 point) { return null; }
		public static Collider2D OverlapPoint(Vector2 point, int layerMask) { return null; }
	}

	public class Camera : Behaviour
	{
		public static Camera main { get { return FindObjectOfType<Camera>(); } }
		public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}
}
