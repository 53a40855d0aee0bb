using UnityEngine;
using Framework;
using Telrorex.sound;

namespace Telrorex
{
	/// <summary>
	/// An effect that flies along a curve (a cubic Bezier from start to goal through two control
	/// points) in m_span seconds. At the goal it plays m_se_id, calls delegateOnGoal and goes back
	/// to its pool.
	/// </summary>
	public class EfcMove : MonoBehaviour
	{
		public float				m_span = 0.6f;
		public eSE_ID				m_se_id = eSE_ID.None;

		/// <summary>Called when it reaches the goal (cleared for the next use).</summary>
		public System.Action		delegateOnGoal;

		Vector3	m_startPos;
		Vector3	m_ctrlPos1;
		Vector3	m_ctrlPos2;
		Vector3	m_goalPos;
		float	m_ratio = 1.0f;

		/// <summary>How far along it is, 0 to 1.</summary>
		public float currentRatio
		{
			get { return m_ratio; }
		}

		public void Initialize( Vector3 in_startPos, Vector3 in_ctrlPos1, Vector3 in_ctrlPos2, Vector3 in_goalPos )
		{
			m_startPos = in_startPos;
			m_ctrlPos1 = in_ctrlPos1;
			m_ctrlPos2 = in_ctrlPos2;
			m_goalPos = in_goalPos;
			m_ratio = 0.0f;
			transform.position = in_startPos;
		}

		void Update()
		{
			if( m_ratio >= 1.0f )
			{
				return;
			}
			m_ratio = m_span > 0f ? Mathf.Clamp01( m_ratio + Time.unscaledDeltaTime / m_span ) : 1.0f;
			float t = m_ratio;
			float u = 1.0f - t;
			transform.position = u * u * u * m_startPos + 3f * u * u * t * m_ctrlPos1 + 3f * u * t * t * m_ctrlPos2 + t * t * t * m_goalPos;

			if( m_ratio >= 1.0f )
			{
				if( m_se_id != eSE_ID.None )
				{
					CriSeManager<eSE_ID>.Play( m_se_id );
				}
				System.Action on_goal = delegateOnGoal;
				delegateOnGoal = null;
				if( on_goal != null )
				{
					on_goal();
				}
				GameObject obj = gameObject;
				PoolManager.SafePushInstance( ref obj );
			}
		}
	}
}
