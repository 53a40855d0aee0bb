/*
 * Plays a configured sound effect once, after an optional delay. Normal objects play it at Start,
 * and pooled objects play it each time they are popped from the pool. An empty name plays nothing.
 */
namespace Telrorex
{
	using UnityEngine;
	using System.Collections;
	using Framework;


	//////////////////////////////////////////////////
	// so so simple
	//   机の上のぬいぐるみが喋る用
	//
	public class SimplePlaySE : MonoBehaviour {
		public string m_seIdName;
		public float m_delay = 0.0f;
		public bool m_isPool = false;

		void Awake () {
		}
		
		void Start () {
			if (!m_isPool){
				StartCoroutine(routine_play_se());
			}
		}
		
		void OnPopFromPool () {
			if (m_isPool){
				StartCoroutine(routine_play_se());
			}
		}

		private IEnumerator routine_play_se(){
			if (!string.IsNullOrEmpty(m_seIdName)){
				if (m_delay > 0.0f){
					yield return new WaitForSeconds(m_delay);
				}
				SeManagerBase.Play(m_seIdName);
			}
		}
	}
}
