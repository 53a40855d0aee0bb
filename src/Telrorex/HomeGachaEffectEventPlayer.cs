/*
 * Plays the gacha sounds on request and starts the information card. It keeps the BGM and SE
 * handles so later calls can stop what is playing, and the BGM is stopped on destroy.
 */
using Framework;
using Framework.sound;
using Telrorex.sound;
using Telrorex;

using UnityEngine;

namespace Telrorex
{
	public class HomeGachaEffectEventPlayer : MonoBehaviour
	{
		private HandleOfSE _stage_se_handle  = null;
		private HandleOfBGM _get_bgm_handle   = null;

		// Use this for initialization
		void Awake () {
		
		}
		
		// Use this for initialization
		void Start () {
		
		}
		
		// Update is called once per frame
		void Update () {
		
		}

		void OnDestroy() {
			if ( _get_bgm_handle != null && _get_bgm_handle.IsValid() )
			{
				_get_bgm_handle.Stop();
			}

		}
		/// <summary>
		/// Works only while the card is inactive. Play activates it, so repeat calls do nothing
		/// until the card is stopped. An item result also shows its item in the appearance panel.
		/// </summary>
		public void PlayInformation()
		{
			if ( !HomeGacha.UI.Information.IsPlayed() )
			{
				if ( _get_bgm_handle != null && _get_bgm_handle.IsValid() )
				{
					_get_bgm_handle.Stop();
				}
				_get_bgm_handle = CriBgmManager<eBGM_ID>.Play( eBGM_ID.audition_get,1.0f,0.0f );
				HomeGacha.UI.Information.Play();
				if(HomeGacha.UI.Doll.isItem == true)
				{
					HomeGacha.UI.Apperance.ShowItem ();
				}

			}
		}

		public void PlayStageSE()
		{
			_stage_se_handle = CriSeManager<eSE_ID>.Play( eSE_ID.gacha_audition_door_open );
		}

		/// <summary>
		/// Clearing the handle makes a second call a no-op.
		/// </summary>
		public void StopStageSE()
		{
			if ( _stage_se_handle != null )
			{
				_stage_se_handle.Stop();
				_stage_se_handle = null;
			}
		}
	}
}
