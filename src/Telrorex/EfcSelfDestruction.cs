using UnityEngine;

namespace Telrorex
{
	/// <summary>The self destruction of an effect: its particles stop as it ends and play again when the pooled copy comes out.</summary>
	public class EfcSelfDestruction : SelfDestructionBase
	{
		protected override void OnPopFromPool()
		{
			base.OnPopFromPool();
			foreach( ParticleSystem particle_system in GetComponentsInChildren<ParticleSystem>() )
			{
				particle_system.Play();
			}
		}

		protected override void OnDestruction()
		{
			foreach( ParticleSystem particle_system in GetComponentsInChildren<ParticleSystem>() )
			{
				particle_system.Stop();
			}
		}
	}
}
