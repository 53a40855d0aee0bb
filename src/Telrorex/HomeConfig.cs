/*
 * A config window that loads saved settings into sliders and writes slider changes back. The
 * settings are BGM and SE volume, skill-button side, notifications and intro movie.
 * onStartPreparing sets selfPrepared, which gates whether volume and skill-side changes are
 * applied. UiStart fills the sliders and only then sets not_suppress_slider, so the change
 * callbacks fired by that loading play no sound. On close, both volume kinds are saved,
 * PlayerPrefs is flushed and TelrorexComm's SetOptionValue coroutine is started.
 */
using UnityEngine;
using System;

using Framework;

namespace Telrorex
{
	public class HomeConfig : UiWindow
	{
		[SerializeField]
		UISlider				_bgm;
		[SerializeField]
		UISlider				_se;
		[SerializeField]
		UISlider				_skillPos;
		[SerializeField]
		UISlider				_notify;
		[SerializeField]
		UISlider				_movie;

		[SerializeField,Header("- SliderLabel")]
		UILabel					_bgmLabel;
		[SerializeField]
		UILabel					_seLabel;
		[SerializeField]
		UILabel					_skillPosRightLabel;
		[SerializeField]
		UILabel					_notifyOnLabel;
		[SerializeField]
		UILabel					_movieOnLabel;

		/// <summary>
		/// Stays false until UiStart has assigned every slider. While false, callbacks play no
		/// feedback sound, and the notify callback ignores changes entirely.
		/// </summary>
		bool not_suppress_slider = false;

		protected override void UiAwake()
		{
			base.UiAwake();

			_movie.value = SaveContext.showIntroMovie;
		}

		protected override void onStartPreparing()
		{
			selfPrepared = true;
		}

		protected override void UiStart()
		{
			base.UiStart();

			_bgm.value = SoundManagerBase.GetKindVolume(Framework.sound.eKind.BGM);
			_se.value = SoundManagerBase.GetKindVolume(Framework.sound.eKind.SE);
			// Left maps to 0 and any other position maps to 1. This matches
			// OnChangeSkillPosSlider, which treats 0 as Left and any nonzero value as Right.
			_skillPos.value = (RuleManager.skillButtonPosition == RuleManager.eSkillButtonPosition.Left)? 0f : 1f;

			// _notifyOnLabel, _notifyOffLabelは、SliderトグルがOFF→ONに変わるタイミングで表示切替を行いたかったものの、
			// Sliderトグル生成時点でUIProgressBarイベントが発火してしまい、予定外の表示になってしまうので、
			// 引数のon/offで制御する
			bool on = PlayerPrefs.GetInt( TelrorexComm.KEY_NOTIFICATION, 1 ) == 1;
			_notify.value = ( on )? 1f : 0f;
			// The label is set here because OnChangeNotifySlider returns early during loading and
			// would not update it. A missing PlayerPrefs key defaults to 1, meaning on.
			_notifyOnLabel.gameObject.SetActive( on );

			// Set after all assignments above, so that only later user changes produce sounds and
			// notification writes.
			not_suppress_slider = true;

			// UIリライト
			UiHomeInfoManager.Overwrite( "INFO_OPTION" );
		}

		protected override void UiOnClose()
		{
			SoundManagerBase.SaveKindVolume(Framework.sound.eKind.BGM);
			SoundManagerBase.SaveKindVolume(Framework.sound.eKind.SE);
			PlayerPrefs.Save();

			// Started after the local saves, so it runs with the volumes already stored.
			StartCoroutine( TelrorexComm.Instance.SetOptionValue() );
		}
		
		public void OnChangeBGMSlider()
		{
			// Plays the volume_slider BGM as a preview, but only when the displayed step changes
			// and loading has finished.
			setSliderValue( Framework.sound.eKind.BGM, _bgmLabel,
				() => { if( not_suppress_slider ) CriBgmManager<Telrorex.sound.eBGM_ID>.Play( Telrorex.sound.eBGM_ID.volume_slider ); } );
		}
		
		public void OnChangeSESlider()
		{
			setSliderValue( Framework.sound.eKind.SE, _seLabel,
				() => { if( not_suppress_slider ) Util.PlayConfigSE(UiConfig.eSE.Select); } );
		}
		
		public void OnChangeSkillPosSlider()
		{
			// Only exactly 0 means Left; any other value selects Right.
			if( UIProgressBar.current.value == 0 )
			{
				_skillPosRightLabel.gameObject.SetActive(false);
				if( selfPrepared ) RuleManager.skillButtonPosition = RuleManager.eSkillButtonPosition.Left;
			}
			else
			{
				_skillPosRightLabel.gameObject.SetActive(true);
				if( selfPrepared ) RuleManager.skillButtonPosition = RuleManager.eSkillButtonPosition.Right;
			}
			if( not_suppress_slider ) Util.PlayConfigSE(UiConfig.eSE.Select);
		}

		public void OnChangeNotifySlider()
		{
			// Without this guard, the initial assignment of _notify in UiStart would rewrite the
			// saved notification preference.
			if( !selfPrepared || !not_suppress_slider ) return;

			if( UIProgressBar.current.value == 0 )
			{
				PlayerPrefs.SetInt( TelrorexComm.KEY_NOTIFICATION, 0 );
				_notifyOnLabel.gameObject.SetActive( false );
			}
			else
			{
				PlayerPrefs.SetInt( TelrorexComm.KEY_NOTIFICATION, 1 );
				_notifyOnLabel.gameObject.SetActive( true );
			}
			if( not_suppress_slider ) Util.PlayConfigSE(UiConfig.eSE.Select);
		}

		public void OnChangeShowIntroMovieSlider()
		{
			// Writes SaveContext.showIntroMovie on every change without checking selfPrepared,
			// including the assignment made in UiAwake.
			if( UIProgressBar.current.value == 0 )
			{
				SaveContext.showIntroMovie = 0;
				_movieOnLabel.gameObject.SetActive(false);
			}
			else
			{
				SaveContext.showIntroMovie = 1;
				_movieOnLabel.gameObject.SetActive(true);
			}
			if( not_suppress_slider ) Util.PlayConfigSE(UiConfig.eSE.Select);
		}
		
		private void setSliderValue( Framework.sound.eKind in_sound_eKind
			, UILabel in_sound_label, Action in_action_execute )
		{
			// スライダー取得
			float value = UIProgressBar.current.value;
			// numberOfSteps - 1 is the highest label value. For example, with 11 steps and a value
			// of 0.5, the label becomes (int)(0.5 * 10) = 5.
			float steps = UIProgressBar.current.numberOfSteps - 1;

			// 音量ボリュームの値を適用、セーブ
			if( selfPrepared )
			{
				// The volume is applied and saved only once the window is prepared; before that,
				// only the label updates.
				SoundManagerBase.SetKindVolume(in_sound_eKind, value);
				SoundManagerBase.SaveKindVolume(in_sound_eKind, value);
			}

			// ラベル表示
			string old_label_str = in_sound_label.text;
			string new_label_str = ((int)(value * steps)).ToString();
			in_sound_label.text = new_label_str;

			// 実行コールバックがあり、かつラベルの表示が変わった場合のみ実行
			if( in_action_execute != null && string.Compare( old_label_str, new_label_str ) != 0 )
			{
				in_action_execute();
			}
		}
	}
}
