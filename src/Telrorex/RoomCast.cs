using UnityEngine;

namespace Telrorex
{
	public class RoomCast : MonoBehaviour {

		Animator m_animator;

		void Awake ()
		{
			m_animator = GetComponent<Animator>();

		}
		/// <summary>
		/// Awake runs first, so m_animator is already cached here, or null without an Animator.
		/// </summary>
		private void OnEnable()
		{
			//初期立ちアニメ再生
			if(m_animator != null)
			{
				m_animator.Play("character_mot_stay");
			}
		}

		// Use this for initialization
		void Start () {
		
		}
		
		// Update is called once per frame
		void Update () {
		
		}

		private void OnDestroy()
		{

		}

	}

}//Telrorexの括弧
