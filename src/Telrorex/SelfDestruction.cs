using UnityEngine;

namespace Telrorex
{
	/// <summary>A self destruction that its owner can also ask for: DestroyReq ends it at the end of the frame.</summary>
	public class SelfDestruction : SelfDestructionBase
	{
		bool m_isDestroyReq;

		public void DestroyReq()
		{
			m_isDestroyReq = true;
		}

		void LateUpdate()
		{
			if( m_isDestroyReq )
			{
				m_isDestroyReq = false;
				ForceDestruction();
			}
		}
	}
}
