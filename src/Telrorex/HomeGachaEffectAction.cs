namespace Telrorex
{
	using UnityEngine;

	/// <summary>
	/// ホームのガチャ演出アクションガイドクラスです.
	/// </summary>
	public class HomeGachaEffectAction : MonoBehaviour
	{
//******************************************************************************
//	列挙型定義
//******************************************************************************
		/// <summary>
		/// ガチャ演出アクションの種類.
		/// </summary>
		public enum eType
		{
			/// <summary>
			/// 何もしない.
			/// </summary>
			None,
			
			/// <summary>
			/// スワイプ.
			/// </summary>
			Swipe,
			
			/// <summary>
			/// タップ.
			/// </summary>
			Tap
		}
//******************************************************************************
//	メンバ変数定義
//******************************************************************************
		/// <summary>
		/// ガチャ演出アクションの種類別表示オブジェクトです.
		/// </summary>
		[ArrayEnumLabel( typeof( HomeGachaEffectAction.eType ) )]
		[SerializeField]													// インスペクタから編集しやすいようにする
		private GameObject[]	_typeRoots;

		/// <summary>
		/// タップ操作用のボタンのポインタです.
		/// </summary>
		[SerializeField]						// インスペクタから編集しやすいようにする
		private UIButton		_tapButton;

		/// <summary>
		/// ガチャ演出アクションの種類.
		/// </summary>
		private eType			_type;
//******************************************************************************
//	プロパティ定義
//******************************************************************************
		/// <summary>
		/// ガチャ演出アクションの種類.
		/// </summary>
		public  eType Type{ get{ return _type; } set{ _type = value; } }

		/// <summary>
		/// タップ操作用のボタンのポインタです.
		/// </summary>
		public  UIButton TapButton{	get{ return _tapButton; } }
//******************************************************************************
//	Public関数定義
//******************************************************************************
		/// <summary>
		/// 初期化.
		/// </summary>
		void Start()
		{
			// All type roots start hidden; Play shows one of them.
			Stop();
		}

		/// <summary>
		/// 更新.
		/// </summary>
		void Update()
		{
		}

		/// <summary>
		/// 再生
		/// </summary>
		/// 引数in_skip: これが真なら表示をしない 通常: false
		public void Play( bool in_skip )
		{
			if( in_skip == false){
				// None (0) has no root to show, so Play does nothing for it.
				if( Type != eType.None ) {
					// _typeRoots is indexed by eType, so its order must match the enum.
					GameObject target_object = _typeRoots[ (int)Type ];
					target_object.SetActive( true );
				}
			}
		}

		/// <summary>
		/// 停止.
		/// </summary>
		public void Stop()
		{
			// Null entries are skipped, so the array may have gaps.
			foreach( GameObject target_object in _typeRoots ) {
				if( target_object ) {
					target_object.SetActive( false );
				}
			}
		}
	}
}
