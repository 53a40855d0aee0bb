using UnityEngine;
using Framework;

namespace Telrorex
{
	/// <summary>
	/// An object that ends itself: m_span seconds after it comes out (0: only when told), or at
	/// ForceDestruction. Ending calls onDestruction and gives the object back to its pool (a copy
	/// that did not come from a pool is destroyed). timer is the time left, which its owner may set.
	/// </summary>
	public class SelfDestructionBase : MonoBehaviour
	{
		public float m_span;

		float m_timer;
		bool m_isEnded;

		/// <summary>Called as the object ends.</summary>
		public System.Action onDestruction;

		/// <summary>Seconds left before it ends; 0 or less: it waits to be told.</summary>
		public float timer
		{
			get { return m_timer; }
			set { m_timer = value; }
		}

		public void ForceDestruction()
		{
			if( m_isEnded )
			{
				return;
			}
			m_isEnded = true;
			if( onDestruction != null )
			{
				onDestruction();
			}
			OnDestruction();
			GameObject obj = gameObject;
			PoolManager.SafePushInstance( ref obj );
		}

		/// <summary>What a kind of self destruction does as it ends, before it goes.</summary>
		protected virtual void OnDestruction()
		{
		}

		protected virtual void Awake()
		{
			m_timer = m_span;
		}

		/// <summary>Ready to come out again (the timer is set here, not on coming out, so that the owner's setting on coming out stays).</summary>
		void OnPushToPool()
		{
			m_timer = m_span;
		}

		protected virtual void OnPopFromPool()
		{
			m_isEnded = false;
		}

		protected virtual void Update()
		{
			if( m_timer <= 0f || PauseManager.isPaused )
			{
				return;
			}
			m_timer -= Util.deltaTime;
			if( m_timer <= 0f )
			{
				ForceDestruction();
			}
		}
	}
}
