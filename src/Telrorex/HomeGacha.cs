/*
 * Runs a gacha draw presentation in an additively loaded scene. The static Start picks the fade
 * flags and passes the sequence kind as a scene argument, and the singleton's awake reads it back
 * to fill the draw parameters. The Unity Start coroutine loads the stage and the BGM files and
 * then runs co_gacha. co_gacha either sends a draw request or builds a response from stored
 * present data, puts it in the shared network data, and runs co_effect to play each result before
 * going back a scene. Static accessors reach the live instance, and the Event delegate broadcasts
 * progress notices.
 */
namespace Telrorex
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;
	using Framework;
	using Network;
	
	/// <summary>
	/// ホーム上のガチャ
	/// </summary>
	public class HomeGacha : Framework.SingletonBase<HomeGacha>
	{	
		/// <summary>
		/// Its sound file path decides which extra audio files Start loads, and the object is only
		/// activated after those loads finish.
		/// </summary>
		public BGM bgm;

		/// <summary>
		/// 内部状態変更通知用のイベント管理クラスです.
		/// </summary>
		public delegate void EventDelegate(eEvent id);

		/// <summary>
		/// 内部状態ID定義です.
		/// </summary>
		public enum eEvent
		{
			/// <summary>
			/// エフェクト演出開始
			/// </summary>
			OnEffectStarted,

			/// <summary>
			/// ガチャ情報演出終了
			/// </summary>
			OnInformationEffectEnded,

			/// <summary>
			/// キャラクター登場
			/// </summary>
			OnAppearCharacter,

			/// <summary>
			/// ガチャ終了
			/// </summary>
			OnEnd
		}

		/// <summary>
		/// 内部状態変更通知用の管理クラスインスタンスのポインタです.
		/// </summary>
		public static EventDelegate Event;

		/// <summary>
		/// ガチャ演出の種類
		/// </summary>
		public enum eSequence
		{
			/// <summary>
			/// OnSingletonAwake parses the scene argument's text as a member name, so any argument
			/// whose text is not a member name leaves Normal in place.
			/// </summary>
			Normal,							// 通常
			GetFirstCharacter,				// プレゼント扱いで初めての出会い(テクスチャロードするので重いよ)
			/// <summary>
			/// No request is sent for this kind; the shown result comes from presentCharacterGet in
			/// the network data, copied at awake.
			/// </summary>
			GetPresentCharacter,			// 最初から演出がプレゼントガチャ限定
			GetFirstCharacterAtHome,		// ホーム画面での出会い演出
			/// <summary>
			/// No request is sent for this kind; the result comes from presentRoomItemGet in the
			/// network data, copied at awake.
			/// </summary>
			GetPresentRoomItem,				// プレゼント扱いでOPとかにあるガチャアイテム
		};

		//-------------------------------------
		// パラメータ
		//-------------------------------------
		[Header("- Prefabs")][SerializeField] private GameObject _uiPrefab;
		[SerializeField] private HomeGachaEffectController _effectController;
		[SerializeField] private HomeGachaInput _input;
		/// <summary>
		/// The same path is queued in Start, read through ResourceLoader and unloaded in
		/// OnSingletonDestroy, so all three uses must keep the same string.
		/// </summary>
		private readonly string		c_stagePrefabFile				= "Assets/Application/AssetBundleRes/Prefabs/Home/Gacha/HomeGachaStage.prefab";

		/// <summary>
		/// Assigned in Start only after the loads complete, so the static Stage accessor returns
		/// null before then.
		/// </summary>
		private HomeGachaStage		_stage							= null;
		/// <summary>
		/// Assigned in co_effect from the pushed UI handle, so it stays null until a result plays
		/// and is never set when the request fails.
		/// </summary>
		private HomeGachaEffectUI	_ui								= null;

		/// <summary>
		/// ガチャリクエストの返却値（Result編集で使用）
		/// </summary>
		private GameGachaExecResponse	_gachaExecResponse = null;
		
		/// <summary>
		/// ガチャリクエスト時のパラメータ
		/// </summary>
		private GachaParam						_gachaParam		= new GachaParam();

		/// <summary>
		/// ガチャ演出の種類
		/// </summary>
		private eSequence						_sequenceType	= eSequence.Normal;
		/// <summary>
		/// These accessors read through Instance so callers need no reference. With no live
		/// instance, Sequence reports Normal and the object getters return null.
		/// </summary>
		public static  eSequence				Sequence		{ get { HomeGacha ins = HomeGacha.Instance; if( ins != null ) return ins.sequence;		return eSequence.Normal; } }
		/// <summary>
		/// When no instance exists the assignment is silently dropped.
		/// </summary>
		public static  bool				ForceFinish		{ set { HomeGacha ins = HomeGacha.Instance; if( ins != null ) ins.forceFinish = value; } }
		public static  HomeGachaEffectController 		EffectController { get { HomeGacha ins = HomeGacha.Instance; if( ins != null ) return ins.effectController; return null; } }
		public static  HomeGachaStage			Stage			{ get { HomeGacha ins = HomeGacha.Instance; if( ins != null ) return ins.stage; 			return null; } }
		public static  HomeGachaEffectUI		UI				{ get { HomeGacha ins = HomeGacha.Instance; if( ins != null ) return ins.ui; 				return null; } }
		public static  HomeGachaInput			Input			{ get { HomeGacha ins = HomeGacha.Instance; if( ins != null ) return ins.input; 			return null; } }
		/// <summary>
		/// If no listener has subscribed, the notice is discarded.
		/// </summary>
		public static  void						Notify			( eEvent id )					{ if ( Event != null ) Event( id ); }
		private        eSequence				sequence		{ get{ return _sequenceType; } }
		private        bool						forceFinish		{ get{ return _forceFinish; } set { _forceFinish = value; } }
		private        HomeGachaEffectController		effectController { get{ return _effectController; } }
		private        HomeGachaStage			stage			{ get{ return _stage; } set { _stage = value; } }
		private        HomeGachaEffectUI		ui				{ get{ return _ui; } set { _ui = value; } }
		private        HomeGachaInput			input			{ get{ return _input; } }

		/// <summary>
		/// co_effect polls this each frame in both its per-result loop and its summary loop. Once
		/// it is set, every remaining result is finished at once, and nothing in this class resets
		/// it.
		/// </summary>
		private        bool						_forceFinish	= false;
		/// <summary>
		/// co_gacha clears this when it starts and sets it as its very last step, after BackScene
		/// and the OnEnd notice. coroutine_ForceExit waits on it.
		/// </summary>
		private 	   bool						_gacha_finished	= false;

		/// <summary>
		/// For GetPresentCharacter this must be non-null before co_gacha runs, because co_gacha
		/// reads its fields with no check.
		/// </summary>
		public CharacterGet fakeGachaCharacterResult { get{ return _fakeGachaCharacterResult; } set{ _fakeGachaCharacterResult = value; } }
		CharacterGet  _fakeGachaCharacterResult		= null;	// プレゼント扱いでの出会い時に使用する

		/// <summary>
		/// For GetPresentRoomItem this must be non-null before co_gacha runs, because co_gacha
		/// reads its fields with no check.
		/// </summary>
		public RoomItemGet fakeGachaRoomItemResult { get{ return _fakeGachaRoomItemResult; } set{ _fakeGachaRoomItemResult = value; } }
		RoomItemGet  _fakeGachaRoomItemResult		= null;	// プレゼント扱いでの出会い時に使用する


		/// <summary>
		/// シーケンス開始
		/// </summary>
		public static void Start( eSequence seq_type )
		{
			// Only GetFirstCharacterAtHome fades in at scene start, and only GetFirstCharacter
			// skips the fade-out when the scene resolves. For example, Normal and both present
			// kinds give false for the fade-in and true for the fade-out.
			bool fadeInStartScene = false;
			bool fadeOutResolvedScene = false;

			switch( seq_type ){
			case eSequence.Normal:
				fadeOutResolvedScene = true;
				break;
			case eSequence.GetFirstCharacter:
				fadeOutResolvedScene = false;
				break;
			case eSequence.GetPresentCharacter:
			case eSequence.GetPresentRoomItem:
				// ガチャ前を表示したくない
				fadeInStartScene = false;
				fadeOutResolvedScene = true;
				break;
			case eSequence.GetFirstCharacterAtHome:
				// キャラ動かしてるとこからシーン遷移して演出する
				fadeInStartScene = true;
				fadeOutResolvedScene = true;
				break;
			}

			// The enum value travels boxed under the key "SEQUENCE", which OnSingletonAwake looks
			// up by the same key.
			KeyValuePair<string, object>[] args = new KeyValuePair<string, object>[] {
				new KeyValuePair<string, object>("SEQUENCE", seq_type)
				};
			SceneManager.ChangeScene( "gacha",
										SceneManager.Type.AdditiveObject,
										true,
										0.5f,
										fadeInStartScene,
										false,
										false,
										fadeOutResolvedScene,
										args );
		}

//******************************************************************************
//	初期化
//******************************************************************************
		/// <summary>
		/// 破棄時に参照がとれなくなってしまうので初期化はInstance化された時に行う
		/// </summary>
		protected override void OnSingletonAwake()
		{
			// Generic01 background downloads stay suspended and the UI manager stays hidden for
			// the gacha's lifetime. OnSingletonDestroy resumes and shows them, so the two must
			// stay paired.
			AssetBundleBackgroundDL.Suspend( AssetBundleBackgroundDL.eCategory.Generic01 );
			UiManager.Hide();

			// This default is kept when the argument is missing or fails to parse.
			_sequenceType = eSequence.Normal;

			object obj = SceneManager.CurrentScene.GetArgValue<object>( "SEQUENCE" );

			// The empty catch turns an unparsable argument into a Normal sequence instead of an
			// exception during awake.
			if( obj != null ){
				try{
					// ガチャ演出の種類を指定し直す
					_sequenceType = (eSequence)Enum.Parse(typeof(eSequence),obj.ToString() );
				}catch{
				}
			}

			// Normal copies the selector's pending request. Both first-character kinds use a fixed
			// single free draw with the tutorial ID. The present kinds use ID -1 and take their
			// result from stored network data instead of a request.
			switch( _sequenceType ){
			case eSequence.Normal:				// 通常ガチャ
				_gachaParam.type	= HomeGachaSelector.Instance.RequestedGachaType;
				_gachaParam.ID		= HomeGachaSelector.Instance.RequestedGachaID;
				_gachaParam.count	= HomeGachaSelector.Instance.RequestedGachaCount;
				_gachaParam.coin	= HomeGachaSelector.Instance.RequestedGachaCoin;
				_gachaParam.cp		= HomeGachaSelector.Instance.RequestedGachaCp;
				_gachaParam.isTicket = HomeGachaSelector.Instance.IsTicket;	
				break;
			case eSequence.GetFirstCharacter:	// 初回ガチャ
			case eSequence.GetFirstCharacterAtHome:
				_gachaParam.type	= GameDef.eGACHA_TYPE.NORMAL;
				// The tutorial gacha ID also switches the effect controller into tutorial mode in co_effect.
				_gachaParam.ID		= GameDef.GACHA_ID_TUTORIAL;
				_gachaParam.count	= 1;
				_gachaParam.coin	= 0;
				_gachaParam.cp		= 0;
				_gachaParam.isTicket = false;
				break;

			case eSequence.GetPresentCharacter:	// プレゼント扱いでの出会い時使用
				_gachaParam.type	= GameDef.eGACHA_TYPE.PREMIUM;//機能しないので適当に指定
				_gachaParam.ID		= -1;
				_gachaParam.count	= 1;
				_gachaParam.coin	= 0;
				_gachaParam.cp		= 0;
				// The value is copied here at awake, so the present data must already be in the
				// network data when the static Start is called.
				fakeGachaCharacterResult = TelrorexComm.networkData.presentCharacterGet;
				break;
			case eSequence.GetPresentRoomItem:	// プレゼント扱いでの出会い時使用
				_gachaParam.type	= GameDef.eGACHA_TYPE.ROOM_ITEM;//機能しないので適当に指定
				_gachaParam.ID		= -1;
				_gachaParam.count	= 1;
				_gachaParam.coin	= 0;
				_gachaParam.cp		= 0;
				fakeGachaRoomItemResult = TelrorexComm.networkData.presentRoomItemGet;
				break;
			}
		}

		/// <summary>
		/// Undoes the setup from awake and Start: the stage prefab is released and the unload is
		/// run, then the UI manager is shown again and background downloads resume.
		/// </summary>
		protected override void OnSingletonDestroy()
		{
			// 演出用共通ファイルアンロード
			AssetBundleManager.UnloadFile( c_stagePrefabFile );
			AssetBundleManager.UnloadExec();

			// UIManager再生を復活
			UiManager.Show();
			AssetBundleBackgroundDL.Resume( AssetBundleBackgroundDL.eCategory.Generic01 );
		}

		/// <summary>
		/// The stage prefab and, when the BGM has a path, its .acb and .awb files are queued and
		/// then loaded by a single exec. The stage is instantiated only after that exec, so
		/// co_gacha always starts with the stage in place.
		/// </summary>
		IEnumerator Start()
		{
			AssetBundleManager.LoadStorageOrDownloadFile( c_stagePrefabFile );

			string file_path = bgm.GetSoundFilePath();
			if( !string.IsNullOrEmpty( file_path ) ) {
				AssetBundleManager.LoadStorageOrDownloadFile( file_path + ".acb" );
				AssetBundleManager.LoadStorageOrDownloadFile( file_path + ".awb" );
			}

			yield return StartCoroutine( AssetBundleManager.LoadStorageOrDownloadExec() );
			bgm.gameObject.SetActive( true );

			GameObject stage_prefab = ResourceLoader.Load<GameObject>( c_stagePrefabFile );

			GameObject stage_object = GameObject.Instantiate( stage_prefab, Vector3.zero, Quaternion.identity );
			// Parenting the stage under this object means it is destroyed together with the gacha
			// scene object.
			stage_object.transform.parent = this.transform;
			this.stage = stage_object.GetComponent<HomeGachaStage>();
			// The stage receives the gacha type that OnSingletonAwake chose.
			this.stage.EventType = _gachaParam.type;

			// This is not yielded on, so Start returns while co_gacha keeps running.
			StartCoroutine( co_gacha() );
		}

		void Update()
		{
		}

		/// <summary>
		/// Fades the screen toward clear over time seconds, then checks at each frame end until
		/// Fade reports it is done.
		/// </summary>
		IEnumerator fadeIn(float time)
		{
			Fade.Start( Color.clear, time );

			while( !Fade.IsDone ){
				yield return new WaitForEndOfFrame();
			}
		}

		IEnumerator fadeOut(float time)
		{
			// Fades the screen toward black over time seconds, waiting frame by frame in the same
			// way as fadeIn.
			Fade.Start( Color.black, time );

			while( !Fade.IsDone ){
				yield return new WaitForEndOfFrame();
			}
		}

		IEnumerator co_gacha()
		{
			// Cleared at the start so that coroutine_ForceExit waits for this run rather than an
			// earlier one.
			_gacha_finished = false;
			// 通信を投げる
			SimServerComm comm = this.gameObject.AddComponent<SimServerComm>();
			bool serverRequestSucceeded = false;

			switch( _sequenceType ){
			case eSequence.Normal:
				int step = SingletonBase<HomeManager>.Instance.tutorialPurchaseGachaStep;
				// The draw is flagged as a tutorial request only during the tutorial purchase at
				// step 2 or 3. The step goes up by one after each tutorial run, for example from 2
				// to 3 after the first draw.
				bool is_tutorial_request = SingletonBase<HomeManager>.Instance != null && SingletonBase<HomeManager>.Instance.tutorialPurchaseGacha && ( step == 2 || step == 3 );
				string purchase_step = "normal_gacha";
				
				comm.RequestComm(
					GameGachaExecRequest.Create( _gachaParam.ID, _gachaParam.count, is_tutorial_request, purchase_step ),
					(success, response) =>
					{
						if (success)
						{
							// This is set inside the callback, and the flag is read only after the
							// wait loop below sees isCommunicating turn false.
							serverRequestSucceeded = true;

							// 取得したレスポンスを格納する
							_gachaExecResponse = response as GameGachaExecResponse;
							// The response is stored in the shared network data so that other
							// screens see the state after the draw.
							TelrorexComm.networkData.Set(_gachaExecResponse);
						}
						else
						{
							serverRequestSucceeded = false;
						}
					});

				// レスポンスが返ってくるまで待つ
				while( comm.isCommunicating ){
					// Yields one frame for each check until the comm object stops communicating.
					yield return null;
				}
				break;
			case eSequence.GetFirstCharacter:
			case eSequence.GetFirstCharacterAtHome:
				// サーバに問い合わせる
				comm.RequestComm( GameTutorialGachaExecRequest.Create(),
					(success, response) =>
					{
						if (success)
						{
							serverRequestSucceeded = true;

							// 出会った人の情報を取得する
							GameTutorialGachaExecResponse tutorialGachaResponse = response as GameTutorialGachaExecResponse;

							//ガチャ実行レスポンス情報に変換をかける
							_gachaExecResponse = new GameGachaExecResponse();

							// The tutorial response is reshaped into a regular draw response so
							// co_effect handles both the same way; user_data is left null.
							_gachaExecResponse.result = tutorialGachaResponse.result;
							_gachaExecResponse.characters = tutorialGachaResponse.characters;

							//ガチャデータを入れる
							_gachaExecResponse.gacha_data = tutorialGachaResponse.gacha_data;

							_gachaExecResponse.user_data = null;

							// 通信で取ったレスポンスをネットワークデータに渡して、結果演出を行う
							TelrorexComm.networkData.Set(_gachaExecResponse);
						}
						else
						{
							serverRequestSucceeded = false;
						}
					});

				// レスポンスが返ってくるまで待つ
				while( comm.isCommunicating ){
					yield return null;
				}
				break;
			case eSequence.GetPresentCharacter:

				// 擬似的な値を返し、ガチャ演出途中に限定キャラを表示する
				_gachaExecResponse = new GameGachaExecResponse();
				// The character, its result list and the enable id list are copied from the stored
				// present. gacha_data gets an empty instance instead of null.
				_gachaExecResponse.result = fakeGachaCharacterResult.result;
				_gachaExecResponse.characters = fakeGachaCharacterResult.characters;
				_gachaExecResponse.enable_character_id_list = fakeGachaCharacterResult.enable_character_id_list;
				_gachaExecResponse.gacha_data = new GachaData();
				_gachaExecResponse.user_data = null;
				
				// レスポンスをネットワークデータに渡して、結果演出を行う
				TelrorexComm.networkData.Set(_gachaExecResponse);
				// No round trip happens, so this branch always counts as success and goes on to
				// co_effect.
				serverRequestSucceeded = true;
				break;
			case eSequence.GetPresentRoomItem:

				// 擬似的な値を返す
				_gachaExecResponse = new GameGachaExecResponse();
				_gachaExecResponse.result = fakeGachaRoomItemResult.result;
				// For a room item, only the result list and the new-item flag are carried over.
				_gachaExecResponse.is_new_room_item = fakeGachaRoomItemResult.is_room_item_get;
				_gachaExecResponse.gacha_data = new GachaData();
				_gachaExecResponse.user_data = null;
				
				// レスポンスをネットワークデータに渡して、結果演出を行う
				TelrorexComm.networkData.Set(_gachaExecResponse);
				serverRequestSucceeded = true;
				break;
			}

			Destroy(comm);

			// リクエストが成功した場合のみ (only a draw's answer holds the gacha list)
			if (serverRequestSucceeded && _sequenceType == eSequence.Normal && HomeGachaSelector.Instance != null)
			{
				// チュートリアル中は更新しない
				bool not_update_flag = false;
				// The selector's gacha and banner lists are replaced from the response only after
				// a successful Normal draw, and never during the tutorial purchase.
				if (SingletonBase<HomeManager>.Instance != null && SingletonBase<HomeManager>.Instance.tutorialPurchaseGacha)
				{
					not_update_flag = true;
				}

				if(!not_update_flag)
				{
					// 通信で取ったレスポンス情報でガシャリストを更新する
					HomeGachaSelector.Instance.RefreshGachaList( _gachaExecResponse.gacha_list, _gachaExecResponse.banner_list );
				}
			}

			// On failure no effect plays. The return button is re-enabled unless the tutorial
			// purchase is active, and then the flow falls through to BackScene as it does on
			// success.
			if( serverRequestSucceeded ){

				//サーバと通信成功した場合ガチャ結果演出に入る
				yield return StartCoroutine( co_effect() );
				
			}else{
				//サーバと通信失敗した場合はガチャ演出を終了して戻る

				// リトライボタン制御
				bool isTutorial = SingletonBase<HomeManager>.Instance != null && SingletonBase<HomeManager>.Instance.tutorialPurchaseGacha;
				HomeGachaSelector selector = HomeGachaSelector.Instance;
				if( selector != null && !isTutorial ){
					selector.isReturnButtonEnabled = true;        // 戻るボタンを有効にしておく
				}
			}

			//シーケンスでフェードイン、アウト有無を決める
			bool fadeIn  = true;
			bool fadeOut = false;

			// The static Sequence resolves to this instance's _sequenceType. Normal fades in only,
			// GetFirstCharacter does neither, and the other kinds do both.
			switch( Sequence ){
			case eSequence.Normal:
				break;
			case eSequence.GetFirstCharacter:
				fadeIn = false;
				fadeOut = false;
				break;						//チュートリアル時は、フェードインしない。
			case eSequence.GetPresentCharacter:
			case eSequence.GetPresentRoomItem:
				fadeIn = true;
				fadeOut = true;
				break;
			case eSequence.GetFirstCharacterAtHome:
				fadeIn = true;
				fadeOut = true;
				break;
			}

			// The scene return and the OnEnd notice happen on both the success and the failure
			// paths.
			SceneManager.BackScene( 0.5f, fadeIn, fadeOut );

			Notify( eEvent.OnEnd );
			// チュートリアル時は、ガチャ演出が終了したものとする。
			if (SingletonBase<HomeManager>.Instance != null && SingletonBase<HomeManager>.Instance.tutorialPurchaseGacha ){
				// The tutorial step advances after every run while the tutorial purchase is
				// active, whether or not the request succeeded.
				SingletonBase<HomeManager>.Instance.tutorialPurchaseGachaStep++;
			}
			// This is set last, so coroutine_ForceExit returns only after the scene return has
			// been requested and OnEnd has been sent.
			_gacha_finished = true;
		}

		/// <summary>
		/// ガチャ結果演出
		/// </summary>
		/// <returns></returns>
		IEnumerator co_effect()
		{
			// UIの表示
			UiHandle uiHandle = UiManager.CommandReq( Framework.UiManager.eCommand.Push, _uiPrefab, null );
			// This assigns the same field that the static UI accessor returns, so the later
			// UI.Doll and UI.Result calls go to this pushed instance.
			ui = uiHandle.InstanceAs<HomeGachaEffectUI>();
			// The loop runs once for each entry. An empty array skips both the loop and the
			// summary and goes straight to popping the UI.
			GachaResultData[] gacha_result_list = _gachaExecResponse.result;

			//結果ダイアログは、演出終了まで非表示にしておく
			ui.Result.Hide();

			// The controller needs the stage and UI before SetParams and StartEffect run in the
			// loop.
			effectController.Stage				= stage;
			effectController.UI					= ui;
			// Tutorial mode depends only on the tutorial gacha ID, which the first-character sequences also
			// use.
			effectController.Tutorial			= _gachaParam.ID == GameDef.GACHA_ID_TUTORIAL ? true : false;

			// アイテムガチャはインタラクトできないので、タップタイプにしておく
			if( _gachaParam.type == GameDef.eGACHA_TYPE.ROOM_ITEM ) {
				// Room item gachas get the tap guide, and every other type gets the swipe guide.
				effectController.UI.Action.Type	 = HomeGachaEffectAction.eType.Tap;
			} else {
				effectController.UI.Action.Type	 = HomeGachaEffectAction.eType.Swipe;
			}

			//単発ガチャでないとリトライボタンを出さない様にしておく.
			ui.Apperance.GachaType				= _gachaParam.type;

			// Retry is offered only for a single result, and then only if the selector's entry for
			// this ID has now_step 0. For example, a single draw whose entry has now_step 2 shows
			// no retry, while a missing entry keeps the retry.
			bool hasRetryButton = gacha_result_list.Length == 1;

			//通常ガチャ判定
			if( HomeGachaSelector.Instance != null && hasRetryButton == true){

				//ガチャリスト検索
				GachaData target_gacha_data = HomeGachaSelector.Instance.GetGachaItem( _gachaParam.ID );

				if(target_gacha_data != null){
					//リトライ可能判定 0であれば可能
					hasRetryButton = target_gacha_data.now_step == 0;
				}
			}


			//ガチャ演出と結果のループ
			for( int index = 0; index < gacha_result_list.Length; index++ ){

				ui.ShareButton.Visible = false;
				GachaResultData gacha = gacha_result_list[ index ];

				int  chara_id = 0;
				// A GACHA_ITEM result loads its model before the effect plays: a room item by
				// prize_id when the nested prize is a room item, otherwise the character doll. A
				// new character (new_flg 1) also reports a RecruitCast achievement. Any other
				// prize type marks the doll as an item.
				if( gacha.prize_type == ( int )GameDef.ePRIZE_TYPE.GACHA_ITEM ) {
					chara_id = gacha.character_id;
					UI.Doll.isItem = false;
					if( gacha.prize.prize_type == ( int )GameDef.ePRIZE_TYPE.ROOMITEM ) {
						yield return StartCoroutine( UI.Doll.LoadRoomItem( gacha.prize.prize_id ) );
					}
					else {
						if( gacha.new_flg == 1 ) {
							AchievementManager.onEvent(AchievementType.RecruitCast, new string[] { chara_id.ToString() });
						}
						// The second argument is true only for the GetFirstCharacter sequence.
						yield return StartCoroutine( UI.Doll.LoadDoll( chara_id, ( _sequenceType == eSequence.GetFirstCharacter ) ) );
					}
				} else {
					UI.Doll.isItem = true;
				}

				//ガチャ演出1回目
				if ( index == 0 ) {
					// Sent only once, before the first result's effect begins.
					Notify( eEvent.OnEffectStarted );
				}
				//ステージのパラメータセット
				this.stage.Rarity	= gacha.rarity;

				//エフェクト・演出をセットアップ
				EffectController.SetParams( gacha );

				// Normal, both present kinds and the home kind fade in before every result.
				// GetFirstCharacter fades in only from the second result onward, so its first
				// result appears without a fade.
				switch( _sequenceType ){
				case eSequence.Normal:						//通常ガチャは、フェードイン
					yield return StartCoroutine( fadeIn(0.5f) );
					break;
				case eSequence.GetFirstCharacter:			//初回ガチャ
					if( index != 0 ) {					//2枚目以降はフェードイン
						yield return StartCoroutine( fadeIn(0.5f) );
					}
					break;
				case eSequence.GetPresentCharacter:			//プレゼントガチャ
				case eSequence.GetPresentRoomItem:			//プレゼントガチャ
					yield return StartCoroutine( fadeIn(0.5f) );
					break;
				case eSequence.GetFirstCharacterAtHome:			//ホーム出会い演出ガチャ
					yield return StartCoroutine( fadeIn(0.5f) );
					break;
				}

				//情報表示はリトライ可能であれば有効にする.
				ui.Information.m_needRetryButton = hasRetryButton;

				if( index == 0 ) {
					// The first result starts the full effect. Later results play the shine sound
					// and advance to the next result instead.
					effectController.StartEffect();
				} else {
					CriSeManager<sound.eSE_ID>.Play( sound.eSE_ID.gacha_audition_shine );		//エフェクト再生と一緒にShineの音を鳴らす
					effectController.DisplayNextGachaResult();
				}

				// Once forceFinish is set, Finish is called on every frame until the controller
				// reports it has finished.
				while( !EffectController.isFinished() ) {
					if( forceFinish ) {
						EffectController.Finish();
					}
					yield return new WaitForEndOfFrame();
				}

				// After each result, Normal, both present kinds and the home kind fade out.
				// GetFirstCharacter instead fades in, and only when there is exactly one result;
				// for multi-result draws it does neither.
				switch( _sequenceType ){
				case eSequence.Normal:						//通常ガチャは、フェードアウト
					yield return StartCoroutine( fadeOut(0.5f) );
					break;
				case eSequence.GetFirstCharacter:			//初回ガチャ
					if( gacha_result_list.Length == 1 
					    && index == gacha_result_list.Length-1 ) {
						yield return StartCoroutine( fadeIn(0.5f) );
					}
					break;
				case eSequence.GetPresentCharacter:
				case eSequence.GetPresentRoomItem:
					yield return StartCoroutine( fadeOut(0.5f) );
					break;
				case eSequence.GetFirstCharacterAtHome:
					yield return StartCoroutine( fadeOut(0.5f) );
					break;
				}

				// The controller is reset after every result so the next pass starts clean.
				EffectController.ResetForNextGacha();
			}

			//演出結果表示
			if( gacha_result_list.Length > 1 ){
				//複数のガチャ演出より、エフェクト全消し
				effectController.Reset();
				
				//結果表示
				yield return StartCoroutine( fadeIn(0.5f) );					//フェードイン
				// The summary is shown only for multi-result draws, with the retry flag worked out
				// above, and forceFinish is polled the same way as in the effect loop.
				UI.Result.Show( gacha_result_list, hasRetryButton );

				while( !UI.Result.isFinished() ){
					if( forceFinish ) {
						UI.Result.Finish();
					}
					yield return new WaitForEndOfFrame();
				}
				
				// After the summary only Normal fades out; every other kind leaves the screen as
				// it is.
				switch( _sequenceType ){
				case eSequence.Normal:						//通常ガチャは、フェードアウト
					yield return StartCoroutine( fadeOut(0.5f) );
					break;
				case eSequence.GetFirstCharacter:			//初回ガチャは、フェードアウトしない
					break;
				}
			}

			// The UI is popped, and the wait until the UI manager has no command running ensures
			// the selector's buttons are changed only after the pop completes.
			Framework.UiManager.CommandReq( Framework.UiManager.eCommand.Pop, UI.gameObject, null );
			while( Framework.UiManager.IsExecutingCommand ) {
				yield return null;
			}

			// リトライボタン制御
			bool isTutorial = SingletonBase<HomeManager>.Instance != null && SingletonBase<HomeManager>.Instance.tutorialPurchaseGacha;
			HomeGachaSelector selector = HomeGachaSelector.Instance;
			// The return button is enabled outside the tutorial and then disabled again when the
			// selector holds a retry request, so a pending retry takes precedence.
			if( selector != null && !isTutorial ){
				selector.isReturnButtonEnabled = true;        // 戻るボタンを有効にしておき、
			}
			if( selector != null && selector.IsRetryRqstGacha ){
				selector.isReturnButtonEnabled = false;        // リトライの時だけ戻るを抑止。
			}
		}

		/// <summary>
		/// Maps coin, diamond, heart and item prizes to sprite names. Where a list variant exists
		/// and isList is true, the list variant is used. Unknown prize types or item IDs give an
		/// empty string.
		/// </summary>
		public static string PrizeDataToSpriteName( int prize_type, int prize_id, bool isList = false )
		{
			string sprite_name = string.Empty;

			if( prize_type == ( int )GameDef.ePRIZE_TYPE.DOLLER ) {		//コイン
				if( !isList ) {
					sprite_name = "gacha_reward_gold";
				} else {
					sprite_name = "gacha_list_coin";
				}
				return sprite_name;
			} else if( prize_type == ( int )GameDef.ePRIZE_TYPE.CHARGE ) {	//ダイヤ
				if( !isList ) {
					sprite_name = "gacha_reward_diamond";
				} else {
					sprite_name = "gacha_list_dia";
				}
				return sprite_name;
			} else if( prize_type == ( int )GameDef.ePRIZE_TYPE.HP ) {	//Heart
				if( !isList ) {
					sprite_name = "gacha_reward_heart";
				} else {
					sprite_name = "gacha_list_heart";
				}
				return sprite_name;
			} else if( prize_type == ( int )GameDef.ePRIZE_TYPE.ITEM ) {	//アイテム
				// IDs 1 to 6 and 1003 are matched by their ItemDef names; the rest use GameDef.eITEM
				// constants.
				switch( prize_id ) {
				case ItemDef.TIME_PLUS_TICKET:
					sprite_name = "time_plus_ticket";
					break;
				case ItemDef.PIECE_MINUS_TICKET:
					sprite_name = "piece_minus_ticket";
					break;
				case ItemDef.SP_MATCH_TICKET:
					sprite_name = "sp_match_ticket";
					break;
				case ItemDef.SCORE_UP_TICKET:
					sprite_name = "score_up_ticket";
					break;
				case ItemDef.EXP_UP_TICKET:
					sprite_name = "exp_up_ticket";
					break;
				case ItemDef.COIN_UP_TICKET:
					sprite_name = "coin_up_ticket";
					break;
				case ( int )GameDef.eITEM.SKILL:
					if( !isList ) {
						sprite_name = "skill_up_ticket";
					} else {
						sprite_name = "gacha_list_skill_up_ticket";
					}
					break;
				case ( int )GameDef.eITEM.NORMAL_GACHA:
					if( !isList ) {
						sprite_name = "normal_gacha_ticket";
					} else {
						sprite_name = "gacha_list_normal_ticket";
					}
					break;
				case ( int )GameDef.eITEM.PREMIUM_GACHA:
					sprite_name = "premium_gacha_ticket";
					break;
				case ( int )GameDef.eITEM.EVENT_GACHA:
					sprite_name = "event_gacha_ticket";
					break;
				case ItemDef.GOLD_GACHA_TICKET:
					sprite_name = "gold_gacha_ticket";
					break;
				case ( int )GameDef.eITEM.SUPER_PREMIUM_GACHA_TICKET:
					sprite_name = "super_premium_gacha_ticket";
					break;
				}
				return sprite_name;
			}
			return sprite_name;
		}

		/// <summary>
		/// Coin, diamond and heart use fixed keys. Any other type builds its key from the ID, for
		/// example prize_id 5 gives "ITEM_NAME5", and this includes character prizes.
		/// </summary>
		public static string PrizeDataToName( int prize_type, int prize_id )
		{
			string name = string.Empty;

			if(prize_type == (int)GameDef.ePRIZE_TYPE.DOLLER){		// コイン
				name = LocalizationManager.Get("ITEM_COIN");
			}else if(prize_type == (int)GameDef.ePRIZE_TYPE.CHARGE){// ダイヤ
				name = LocalizationManager.Get("ITEM_DIA");
			}else if(prize_type == (int)GameDef.ePRIZE_TYPE.HP){	// Heart
				name = LocalizationManager.Get("ITEM_STAMINA");
			}else{
				name = LocalizationManager.Get("ITEM_NAME"+prize_id);//アイテム
			}

			return name;
		}

		/// <summary>
		/// Characters get ITEM_CHARACTER and any type not listed gets ITEM_GENERAL. prize_id is not
		/// needed because names by type are fixed.
		/// </summary>
		public static string PrizeDataToType( int prize_type )
		{
			string type_name = string.Empty;
			
			if(prize_type == (int)GameDef.ePRIZE_TYPE.DOLLER){		// コイン
				type_name = LocalizationManager.Get("ITEM_COIN");
			}else if(prize_type == (int)GameDef.ePRIZE_TYPE.CHARGE){// ダイヤ
				type_name = LocalizationManager.Get("ITEM_DIA");
			}else if(prize_type == (int)GameDef.ePRIZE_TYPE.HP){	// Heart
				type_name = LocalizationManager.Get ("ITEM_STAMINA");
			}else if(prize_type == (int)GameDef.ePRIZE_TYPE.GACHA_ITEM){// キャラ
				type_name = LocalizationManager.Get ("ITEM_CHARACTER");
			}else{
				type_name = LocalizationManager.Get ("ITEM_GENERAL");//アイテム
			}
			
			return type_name;
		}

		/// <summary>
		/// 強制終了.
		/// </summary>
		/// <returns></returns>
		public IEnumerator coroutine_ForceExit()
		{		//強制終了しつつ戻るループを抜ける
			// This goes through the static setter, so it reaches whatever Instance returns. The
			// wait then lasts until co_gacha's final step has run.
			ForceFinish = true;
			while ( !_gacha_finished ){
				yield return new WaitForEndOfFrame ();
			}
		}

//******************************************************************************
//
//******************************************************************************
		private struct GachaParam
		{
			/// <summary>
			/// Filled once in OnSingletonAwake. type sets the stage type and the tap or swipe
			/// guide, and ID and count go into the draw request.
			/// </summary>
			public GameDef.eGACHA_TYPE	type;
			public int					ID;
			public int					count;
			public int					coin;
			public int					cp;
			public bool					isTicket;
		}

		class ChracterParam
		{
			public string name;
			public string texture_name;

			public ChracterParam(string name, string texture_name)
			{
				this.name = name;
				this.texture_name = texture_name;
			}
		}
	}
}
