/*
 * Fills and animates the result card. Set chooses the character or item layout and the matching
 * button set. Play restarts the intro animation and starts co_effect. co_effect waits for the stay
 * state, runs the skill gauge from the old exp to the new one, may show a tutorial balloon, and
 * then starts ShowButton. IsFinished, which the controller polls, turns true for a character card
 * only after those buttons are enabled.
 */
using System.Collections;
using Telrorex.Network;
using Framework;
using UnityEngine;
using System.Collections.Generic;

namespace Telrorex
{
	public class HomeGachaEffectInformation : MonoBehaviour
	{
		[SerializeField]
		private Animator _animator;

		[SerializeField]
		private GameObject _top_info;

		[SerializeField]
		private GameObject _bottom_info;

		[SerializeField]
		private HomeGachaEffectInformationSkill _skill_info;

		[SerializeField]
		private Framework.UIPhaseGaugeController _skill_gauge;

		[SerializeField]
		private HomeGachaEffectInformationRoomItem _room_item_info;

		[SerializeField]
		private UISprite _sprite_new;

		[SerializeField]
		private UISprite _sprite_lvUp;

		[SerializeField]
		private UILabel _character_name;

		[Header("- Bottom Button")]
		[SerializeField]
		private UIButton _BackButtonChara;
		[SerializeField]
		private UIButton _OKButtonChara;
		[SerializeField]
		private UIButton _RetryButtonChara;
		[SerializeField]
		private UIButton _BackButtonItem;
		[SerializeField]
		private UIButton _OKButtonItem;
		[SerializeField]
		private UIButton _RetryButtonItem;

		public UILabel _item_name;
		public UILabel _item_num;
		public UILabel _item_type;

		public GameObject _top_item_info;
		public GameObject _bottom_item_info;

		[Header("- Display Full Params")]
		[SerializeField]
		private UISkillDescription _skill_param_details;
		[SerializeField]
		private UIGrid _skill_param_grid;

		/// <summary>
		/// Kept so a second Play stops the first co_effect before starting another.
		/// </summary>
		UnityEngine.Coroutine	co_handle;

		/// <summary>
		/// The buttons of the layout in use. Awake defaults them to the character set, and Set
		/// swaps them; IsFinished, ShowButton and co_share read them.
		/// </summary>
		private UIButton _BackButton;
		private UIButton _OKButton;
		private UIButton _RetryButton;

		private Telrorex.Network.CharacterBase _character_base;
		/// <summary>
		/// -1 means no gauge animation; only a character result sets it.
		/// </summary>
		int after_exp = -1;

		/// <summary>
		/// Outside the special sequences, true shows Back and Retry instead of OK.
		/// </summary>
		public bool m_needRetryButton = false;

		#region properties
		public HomeGachaEffectInformationSkill SkillInfo
		{
			get {
				return _skill_info;
			}
		}

		public UIButton OKButton
		{
			get{
				return _OKButton;
			}
		}

		public UIButton RetryButton
		{
			get{
				return _RetryButton;
			}
		}

		public UIButton BackButton
		{
			get{
				return _BackButton;
			}
		}

		#endregion

		void Awake ()
		{
			if( _BackButton == null )
			{
				_BackButton = _BackButtonChara;
			}

			if( _OKButton == null )
			{
				_OKButton = _OKButtonChara;
			}

			if( _RetryButton == null )
			{
				_RetryButton = _RetryButtonChara;
			}
		}

		void Start ()
		{
			Stop();
		}
		
		void Update ()
		{
		
		}

		/// <summary>
		/// Fills the card for one result: a cast member shows its name and skill, with the gauge set
		/// to move from the skill exp before the draw to the one after; any other prize shows the item
		/// panel (a room item also its stars and description) and no gauge.
		/// </summary>
		public void Set( GachaResultData data )
		{
			bool is_room_item = data.prize != null && data.prize.prize_type == ( int )GameDef.ePRIZE_TYPE.ROOMITEM;
			// A room item takes the item layout even when the top-level prize_type is GACHA_ITEM;
			// any other prize_type takes the item layout as well.
			bool is_chara = data.prize_type == ( int )GameDef.ePRIZE_TYPE.GACHA_ITEM && !is_room_item;
			_top_info.SetActive( is_chara );
			_bottom_info.SetActive( is_chara );
			_top_item_info.SetActive( !is_chara );
			_bottom_item_info.SetActive( !is_chara );
			_BackButton = is_chara ? _BackButtonChara : _BackButtonItem;
			_OKButton = is_chara ? _OKButtonChara : _OKButtonItem;
			_RetryButton = is_chara ? _RetryButtonChara : _RetryButtonItem;
			_skill_info.gameObject.SetActive( is_chara );
			_room_item_info.gameObject.SetActive( is_room_item );
			after_exp = -1;
			if( is_chara ) {
				_character_base = TelrorexComm.GetCharacterBase( data.character_id );
				_character_name.text = _character_base.names[ LocalizationManager.GetLanguageId() ];
				_skill_info.Name = _character_base.skill_name;
				_skill_info.New = data.new_flg == 1;
				_skill_info.LvUp = data.skill_lv > data.old_skill_lv;
				_skill_info.SetLevel( data.skill_lv, _character_base.skill_level_max );
				// Collects the accumulated exp of levels 2 and up as the gauge borders, in order;
				// for example, entries (1,0), (2,100) and (3,300) give [100, 300].
				var borders = new List<int>();
				foreach( SkillExpBase exp_base in data.skill_exp_base_list ?? new SkillExpBase[0] ) {
					if( exp_base.lv >= 2 ) borders.Add( exp_base.acc_exp );
				}
				borders.Sort();
				_skill_gauge.m_phaseBorders = borders.ToArray();
				// Starting and at once ending a gauge run at the pre-draw exp sets the start
				// point; co_effect later animates to after_exp.
				_skill_gauge.Begin( data.old_skill_exp, 0.0f );
				_skill_gauge.End();
				after_exp = data.skill_exp;
			} else {
				// A missing prize_name falls back to a name derived from type and id.
				_item_name.text = string.IsNullOrEmpty( data.prize_name ) ? HomeGacha.PrizeDataToName( data.prize_type, data.prize_id ) : data.prize_name;
				// The "#,0" format adds group separators, so 12345 shows as 12,345 under a culture
				// that uses commas.
				_item_num.text = data.prize_num.ToString( "#,0" );
				_item_type.text = HomeGacha.PrizeDataToType( data.prize_type );
				if( is_room_item ) {
					RoomItemBase item_base = MasterDataManagerFenvebex.FindRoomItemBase( data.prize.prize_id );
					// Falls back to prize_description when master data has no entry.
					_room_item_info.Description = item_base != null ? item_base.descs[ LocalizationManager.GetLanguageId() ] : data.prize_description;
					_room_item_info.Rarity = data.rarity;
					_room_item_info.New = data.new_flg == 1;
				}
			}
		}

		/// <summary>
		/// Restarts the intro state from time 0 at the given speed. Update(0) applies that state at
		/// once, before co_effect starts polling.
		/// </summary>
		public void Play( float speed = 1.0f )
		{
			gameObject.SetActive( true );

			_animator.speed = speed;
			_animator.Play( "gacha_info_in", -1, 0.0f );
			_animator.Update( 0.0f );

			if( co_handle != null )
			{
				StopCoroutine( co_handle );
				co_handle = null;
			}

			co_handle = StartCoroutine( co_effect() );
		}

		public bool IsPlayed()
		{
			return gameObject.activeSelf;
		}

		public void Stop()
		{
			gameObject.SetActive( false );
		}

		public void Skip()
		{
			_animator.speed = 100.0f;
		}

		/// <summary>
		/// An item card, with skill info inactive, counts as finished at once. A character card
		/// needs the stay state, a stopped gauge, and an enabled OK or Retry button.
		/// </summary>
		public bool IsFinished()
		{
			if ( _skill_info.gameObject.activeSelf )
			{
				if ( isFinised( _animator, "gacha_info_stay",true ) && !_skill_gauge.Animated )
				{
					if( _OKButton.isEnabled || _RetryButton.isEnabled )
					{
						return true;
					}
				}
				return false;
			}
			return true;
		}

		public void OnClick_OK()
		{
			HomeGacha.EffectController.Finish();
		}

		public void OnClick_Retry()
		{
			HomeGachaSelector.Instance.RetryGachaRequest();
		}

		/// <summary>
		/// Shows level-up and the new level; the skill details receive current-1.
		/// </summary>
		void callbackOnSkillPhaseChanged( int prev, int current )
		{
			_skill_info.LvUp = true;
			_skill_info.SetLevel( current, _character_base.skill_level_max );

			// TIPSに情報を反映する
			if( _skill_param_details != null )
			{
				CharaInfoWindow.set_skill_info( _skill_param_details, _character_base.skill_id, current-1 );
			}
		}

		/// <summary>
		/// True when layer 0 is in the named state and, unless ignore_time is set, its
		/// normalizedTime is at least 1; every call here sets ignore_time, so being in the state is
		/// enough.
		/// </summary>
		bool isFinised( Animator target, string state_name,bool ignore_time = false )
		{
			AnimatorStateInfo info = target.GetCurrentAnimatorStateInfo(0);
			if ( info.IsName(state_name) )
			{
				if( ignore_time ? true : info.normalizedTime >= 1.0f )
				{
					return true;
				}
			}
			return false;
		}

		IEnumerator co_effect()
		{
			while( !isFinised(_animator,"gacha_info_stay",true) )
			{
				yield return null;
			}

			// Only a character card, which set after_exp in Set, animates the gauge.
			if ( _skill_info.gameObject.activeSelf && after_exp != -1 )
			{
				_skill_gauge.Begin(after_exp, 1.0f);

				// Shows the animated rate each frame, and a tap jumps the gauge to its end.
				while ( _skill_gauge.Animated )
				{
					_skill_info.Percent = _skill_gauge.AnimatedPhaseRate;
					if ( HomeGacha.Input.Tapped )
					{
						_skill_gauge.End();
					}
					yield return null;
				}

				// At max skill level the percent label shows fixed text instead of a rate.
				if( _skill_gauge.Phase == _character_base.skill_level_max )
				{
					_skill_info.PercentText = Localization.Get( "CHARA_INFO_LEVEL_MAX" );
				}
				else
				{
					_skill_info.Percent = _skill_gauge.PhaseRate;
				}
			}

			// ガチャ結果チュートリアル処理 引っ張る
			if ( !SingletonBase<PuzzleTutorialManager>.Exists 
				&& HomeStatics.Instance.m_startup == Home.eStartup.Tutorial
				&& HomeManager.Instance.tutorialPurchaseGacha)
			{
				yield return StartCoroutine(	UiDialogFactory.OpenTutorialHooBalloon(
					DialogTutorialHooBalloon.ePosition.Middle,
					true,
					false,
					new string[] { string.Format(Localization.Get("TUTORIAL_HOME_PURCHASE_GACHA_2_5"), _character_base.names[LocalizationManager.GetLanguageId()]), "TUTORIAL_HOME_PURCHASE_GACHA_2_6" }
				).WaitForResponse());
				
				GameObject arrowObj = HomeManager.Instance.arrorObj;
				if ( arrowObj != null )
				{
					arrowObj.SetActive( true );
					// Places the tutorial arrow on the OK button, turned 145 degrees.
					arrowObj.transform.position = _OKButton.transform.position;
					arrowObj.transform.rotation = Quaternion.Euler( 0,0,145f );
				}
			}

			HomeGacha.Notify( HomeGacha.eEvent.OnInformationEffectEnded );
			// Show Button.
			StartCoroutine( ShowButton() );
		}

		/// <summary>
		/// First character: no buttons. First character at home, presents and the purchase
		/// tutorial: OK only. Retry needed: Back and Retry. Otherwise: OK only. Buttons are enabled
		/// one frame after being activated.
		/// </summary>
		IEnumerator ShowButton()
		{
			if ( HomeGacha.Sequence == HomeGacha.eSequence.GetFirstCharacter )
			{
				this._OKButton.gameObject.SetActive( false );
				this._BackButton.gameObject.SetActive( false );
				this._RetryButton.gameObject.SetActive( false );
			}
			else if ( HomeGacha.Sequence == HomeGacha.eSequence.GetFirstCharacterAtHome
				|| HomeGacha.Sequence == HomeGacha.eSequence.GetPresentCharacter
				|| HomeGacha.Sequence == HomeGacha.eSequence.GetPresentRoomItem
				|| (SingletonBase<HomeManager>.Exists && HomeManager.Instance.tutorialPurchaseGacha)
			)
			{
				this._OKButton.gameObject.SetActive( true );
				this._BackButton.gameObject.SetActive( false );
				this._RetryButton.gameObject.SetActive( false );
			}
			else if( m_needRetryButton == true )
			{
				this._OKButton.gameObject.SetActive( false );
				this._BackButton.gameObject.SetActive( true );
				this._RetryButton.gameObject.SetActive( true );
			}
			else
			{
				this._OKButton.gameObject.SetActive( true );
				this._BackButton.gameObject.SetActive( false );
				this._RetryButton.gameObject.SetActive( false );
			}

			yield return null;
			EnableButton(true);
		}

		/// <summary>
		/// Only active buttons are touched, so hidden ones keep their enabled state.
		/// </summary>
		public void EnableButton(bool enable)
		{
			if (this._OKButton.gameObject.activeSelf)
			{
				this._OKButton.isEnabled = enable;
			}

			if (this._BackButton.gameObject.activeSelf)
			{
				this._BackButton.isEnabled = enable;
			}

			if (this._RetryButton.gameObject.activeSelf)
			{
				this._RetryButton.isEnabled = enable;
			}
		}
	}
}
