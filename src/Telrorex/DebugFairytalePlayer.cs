/*
 * Plays a list of objects one after another, each driven by the first Animator found beneath it.
 * Start hides and queues every non-null entry, then shows the first one. Update then advances
 * through change_scene when a non-looping state finishes, or on m_play for a looping one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Telrorex
{
    public class DebugFairytalePlayer : MonoBehaviour
    {
		public bool						m_play;

		public GameObject[] 			m_objArray;
		private Queue<GameObject>		m_objQueue;
		private GameObject				m_currentObj;
		private Animator				m_currentAnimator;

        void Awake()
        {
        }

        void Start()
        {
			m_objQueue = new Queue<GameObject> ();
			foreach(GameObject obj in m_objArray) {
				if(obj != null) {
					obj.SetActive(false);
					m_objQueue.Enqueue(obj);
				}
			}

			change_scene ();
        }

        void Update()
        {
			if(m_currentAnimator != null) {
				AnimatorStateInfo info = m_currentAnimator.GetCurrentAnimatorStateInfo (0);
				// Looping states never end on their own, so they wait for m_play, which is cleared
				// after one advance.
				if(info.loop) {
					if(m_play) {
						change_scene ();
						m_play = false;
					}
				} 
				else if(info.normalizedTime >= 1.0f) {
					change_scene ();
				}
			}
        }

        void OnDestroy()
        {
        }

		private void change_scene()
		{
			if(m_objQueue.Count > 0) {
				if(m_currentObj != null) {
					m_currentObj.SetActive(false);
				}

				m_currentObj	= m_objQueue.Dequeue();
				m_currentObj.SetActive(true);

				m_currentAnimator = m_currentObj.GetComponentInChildren<Animator>();
			}
		}
    }
}
