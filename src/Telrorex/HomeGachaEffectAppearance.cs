/*
 * Shows one gacha result's flash animation and item sprite. Set chooses between showing a
 * character or an item, Play activates the object and restarts the intro clip with a shine sound,
 * and Skip speeds up the animator and stops that sound. IsFinished reports completion once the
 * animator has finished the stay state, and Stop, which Start also calls, hides the object.
 */
namespace Telrorex
{
	using UnityEngine;
	using Framework;
	using Telrorex.Network;

	/// <summary>
	/// ホームガチャ用の演出コンポーネントです.
	/// </summary>
	public class HomeGachaEffectAppearance : MonoBehaviour
	{
		/// <summary>
		/// キャラクタールート.
		/// </summary>
		public Transform CharacterRoot{	get{	return _characterTransform;	} }

		public GameDef.eGACHA_TYPE GachaType
		{
			set
			{
				// A room item raises the root to y 100, and every other type lowers it to y -200.
				switch( value ) {
				case GameDef.eGACHA_TYPE.ROOM_ITEM:
					CharacterRoot.transform.localPosition = new Vector3( 0.00f, 100.00f, 0.00f );
					break;
				default:
					CharacterRoot.transform.localPosition = new Vector3( 0.00f, -200.00f, 0.00f );
					break;
				}
			}
		}
		[SerializeField]							// インスペクタから編集しやすいようにする
		private Transform		_characterTransform;
		
		[SerializeField]							// インスペクタから編集しやすいようにする
		private Animator		_animator_flash;

		/// <summary>
		/// Kept from Play so Skip can stop the sound. It is cleared after stopping, so a second
		/// Skip does nothing to the sound.
		/// </summary>
		private Framework.sound.HandleOfSE _se_handle;

		public UISprite item_root;

		/// <summary>
		/// 初期化.
		/// </summary>
		private void Start()
		{
			Stop();
		}

		/// <summary>
		/// 更新.
		/// </summary>
		private void Update() {
		}

		/// <summary>
		/// ガチャ結果をセットします.
		/// <param name="data">ガチャ結果データ</param>
		/// </summary>
		public void Set( GachaResultData data )
		{
			if( data.prize_type == ( int )GameDef.ePRIZE_TYPE.GACHA_ITEM ) {
				ShowCharacter();
			} else {
				// Item results pass forceShow false, so the sprite name is set but stays hidden
				// until the parameterless ShowItem is called.
				ShowItem( HomeGacha.PrizeDataToSpriteName( data.prize_type, data.prize_id ), false );
			}
		}

		/// <summary>
		/// キャラクターの表示
		/// </summary>
		public void ShowCharacter()
		{
			item_root.gameObject.SetActive( false );
		}

		/// <summary>
		/// アイテムの表示
		/// 
		/// <param name="spriteName">スプライト名</param>
		/// <param name="forceShow">表示するかどうか</param>
		/// </summary>
		public void ShowItem( string spriteName, bool forceShow = false )
		{
			item_root.gameObject.SetActive( forceShow );
			item_root.spriteName = spriteName;
		}

		/// <summary>
		/// アイテムの表示
		/// </summary>
		public void ShowItem()
		{
			item_root.gameObject.SetActive( true );
		}

		/// <summary>
		/// 再生
		/// </summary>
		public void Play()
		{
			base.gameObject.SetActive( true );
			_se_handle = CriSeManager<sound.eSE_ID>.Play( sound.eSE_ID.gacha_audition_shine );		//エフェクト再生と一緒にShineの音を鳴らす

			_animator_flash.speed = 1.0f;
			_animator_flash.Play( "gachacharacter_in", -1, 0.0f );			// アニメーションを始めから再生
			// Updating by zero applies the restarted state in the same frame, so a check right
			// after Play does not read the previous clip's state.
			_animator_flash.Update( 0.0f );
		}

		/// <summary>
		/// 停止.
		/// </summary>
		public void Stop()
		{
			base.gameObject.SetActive( false );
		}

		/// <summary>
		/// スキップ.
		/// </summary>
		public void Skip()
		{
			// A speed of 100 plays the rest of the clip about a hundred times faster, for example
			// two seconds left becomes 0.02 seconds.
			_animator_flash.speed = 100.0f;
			if( _se_handle != null ) {
				_se_handle.Stop( false );		//フェードアウトさせずにすぐ止める
				_se_handle = null;
			}
		}

		/// <summary>
		/// 終了判定.
		/// </summary>
		/// <returns></returns>
		public bool IsFinished()
		{
			if( isFinised( _animator_flash, "gachacharacter_stay" ) ) {
				return true;
			}

			return false;
		}

		/// <summary>
		/// 演出終了したどうか
		/// </summary>
		private bool isFinised( Animator target, string state_name, bool ignore_time = false )
		{
			// Only layer 0 is checked. A normalizedTime of 1 or more means at least one full pass
			// of the named state, and ignore_time accepts the state as soon as it is entered.
			AnimatorStateInfo animationState = target.GetCurrentAnimatorStateInfo( 0 );
			
			if( animationState.IsName( state_name ) ){
				if( ignore_time ||
					animationState.normalizedTime >= 1.0 ){
					return	true;
				}
			}

			return false;
		}
	}
}
