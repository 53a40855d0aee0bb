// Engine stand-in (UnityEngine): colliders, Physics2D and Camera without any physics or rendering. Colliders keep
// enabled and size/center; Physics2D finds nothing; an orthographic camera maps the screen onto the world around its
// position (the screen's height is twice orthographicSize world units), any other camera screen and world points one to one.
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
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;

		/// <summary>World units a screen pixel spans (orthographic cameras).</summary>
		float unit { get { return 2f * orthographicSize / Screen.height; } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			if (!orthographic) return position;
			Vector3 c = transform.position;
			return new Vector3((position.x - c.x) / unit + Screen.width / 2f, (position.y - c.y) / unit + Screen.height / 2f, position.z - c.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			if (!orthographic) return position;
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x - Screen.width / 2f) * unit, c.y + (position.y - Screen.height / 2f) * unit, c.z + position.z);
		}
	}
}
