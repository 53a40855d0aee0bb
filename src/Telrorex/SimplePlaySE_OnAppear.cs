/*
 * Plays its sound effect the first time the object, with radius m_radius, touches UiPosition's
 * move limit. It then stays silent until the object is popped from a pool again.
 */
namespace Telrorex
{
	using UnityEngine;
	using Framework;


	//////////////////////////////////////////////////
	// so so so simple  ver2
	//   落ちぬ こと とは
	//
	public class SimplePlaySE_OnAppear : MonoBehaviour {
		public string m_seIdName;
		public float m_radius;
		
		private bool m_isPlayed = false;

		void Update () {
			if (!m_isPlayed && UiPosition.Instance != null) {
				if (UiPosition.MoveLimit.IsContact(transform.position, m_radius)) {
					SeManagerBase.Play(m_seIdName);
					m_isPlayed = true;
				}
			}
		}

		void OnPopFromPool () {
			m_isPlayed = false;
		}
	}
}
