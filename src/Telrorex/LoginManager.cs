/*
 * Runs the account registration and login requests against the game server as coroutines and
 * exposes their outcome through static flags. BeginRegister and BeginLogin each clear their flag,
 * then a private coroutine adds a SimServerComm component, makes sure SaveContext has a uuid,
 * sends one request and waits until communication ends before destroying the component. Success
 * callbacks write the returned ids into SaveContext, PlayerPrefs and TelrorexComm and set the
 * flag, so callers read isReg or isLoggedIn after yielding on the Begin coroutine.
 * request_master_data loads master data only when it is not already valid.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using Framework;
using Telrorex;
using SGNFW.Common;

namespace Telrorex {
public class LoginManager : SingletonBase<LoginManager> {	
  public const int c_maxNameLength = 12;

  private bool m_isLoggedIn;
  private bool m_isReg;
  private bool m_success;

  //////////////////////////////////
  // public members
  //////////////////////////////////
  public static string accountID    { get { return SaveContext.loginAccount; } }
  /// <summary>
  /// Stored in PlayerPrefs under "inquiry_id"; the getter returns null when unset and the setter
  /// saves at once.
  /// </summary>
  public static string inquiryID {
    get { return PlayerPrefs.GetString("inquiry_id", null); }
    set { PlayerPrefs.SetString("inquiry_id", value); PlayerPrefs.Save(); }
  }

  /// <summary>
  /// These static accessors read the singleton's fields through Instance.
  /// </summary>
  public static bool isLoggedIn { get { return Instance.m_isLoggedIn; } }
  public static bool isReg { get { return Instance.m_isReg; } }
  public static bool success { get { return Instance.m_success; } }

  //////////////////////////////////
  // Initialization
  //////////////////////////////////
  protected override void OnSingletonAwake() {
    // A saved login account counts as already registered, so isReg starts true without any
    // request.
    if (string.IsNullOrEmpty(accountID)) m_isReg = false;
    else                                 m_isReg = true;
  }

  void Start () {
  }

  void Update () {
  }

  protected override void OnSingletonDestroy () {
  }

  //////////////////////////////////
  // Network Api
  //////////////////////////////////
  public IEnumerator BeginLogin (string account_id, bool force_uuid, bool isShowIndicator, bool isJBDetected) {
    // Cleared first so a failed or unrecognised response leaves isLoggedIn false.
    m_isLoggedIn = false;
    yield return StartCoroutine(request_login(account_id, force_uuid, isShowIndicator, isJBDetected));
  }

  /// <summary>
  /// Besides dropping the login flag, sets the achievement sync version to -1 and resets the
  /// SNManager game login.
  /// </summary>
  public static void ResetLogin () {
    Instance.m_isLoggedIn = false;
    AchievementManager.achievementSyncVersion = -1;
    SNManager.Instance.ResetGameLogin();
  }

  public IEnumerator BeginRegister (string in_name) {
    m_isReg = false;
    yield return StartCoroutine(request_registration(in_name));
  }

  //////////////////////////////////
  // Coroutine 
  //////////////////////////////////
  private IEnumerator request_registration (string in_name) {
    // A fresh SimServerComm for each request; it is destroyed once isCommunicating turns false.
    SimServerComm comm = gameObject.AddComponent<SimServerComm>();
    string noah_id_str = SysNoahFacade.NoahID;
    // A missing Noah ID is sent as an empty string.
    if (noah_id_str == null)  noah_id_str = string.Empty;

    string                                                 device_id = SystemInfo.deviceModel;
    // Every platform other than Android is reported as iOS.
    int                                                    platform = (Application.platform == RuntimePlatform.Android ? (int)Telrorex.Network.GameDef.ePLATFORM.ANDROID : (int)Telrorex.Network.GameDef.ePLATFORM.IOS);
    int                                                    register_route = 0;
    // register_route is 0 unless the SysNoahFacade instance exists and its commit state is
    // success, in which case it is 2.
    if(Singleton<SysNoahFacade>.Instance != null)
      if(Singleton<SysNoahFacade>.Instance.CommitResultState == NoahUnity.Noah.ResultState.NOAH_RESULT_COMMIT_STATE_SUCCESS)
        register_route = 2;

		// The request reads SaveContext.uuid, so an empty uuid is prepared and awaited first.
		if(String.IsNullOrEmpty(SaveContext.uuid))
			yield return StartCoroutine(SaveContext.PrepareUUID());

    comm.RequestComm(
      Telrorex.Network.GameRegistAccountRequest.Create
      (
        in_name           // string  nickname
      , SaveContext.uuid    // string  uuid
      , noah_id_str     // string  noah_id
      , device_id       // string  device_id
      , platform        // int     platform
      , register_route  // int     register_route
      , LocalizationManager.GetLanguageId()// int     language_id
      , Util.getCountryCode()              // string  country_code
      , Util.currentAppStore()             // string  app_store
      )
    , delegate ( bool success, ServerWebResponse response) {
      // Registration state changes only on success with a GameRegistAccountResponse: the new
      // account id is saved, SNAccount is cleared, the name is stored and PlayerPrefs is saved
      // before tracking the event; any other outcome leaves isReg false.
      if( success ) {
        Telrorex.Network.GameRegistAccountResponse typed_response = response as Telrorex.Network.GameRegistAccountResponse;
        if( typed_response != null ) {
          SaveContext.loginAccount = typed_response.account_id;
          SaveContext.SNAccount = string.Empty;
          TelrorexComm.userData.name = in_name;
          m_isReg = true;
          PlayerPrefs.Save();
          TrackingManager.onEvent(TrackingType.REGISTRATION, "ACCOUNT");
        }
      }
    }
    );
    while( comm.isCommunicating ) yield return null;
    GameObject.Destroy(comm);
  }

  private IEnumerator request_login (string in_accountId, bool force_uuid, bool in_isShowIndicator, bool in_isJBDetected) {
    //実はlogin時に実行しない方がいいのだが（エラー画面から復旧できない為）
    //Ver.2.5でのロジック変更が怖いのでこの形とする
    (Singleton<InAppPurchaseInitSequence>.Instance as InAppPurchaseInitSequenceTrois).RequestInitialize();

    SimServerComm comm = gameObject.AddComponent<SimServerComm>();
    // Whether the communication indicator shows is left to the caller.
    comm.showIndicator = in_isShowIndicator;
    
    string noah_id_str = SysNoahFacade.NoahID;
    if (noah_id_str == null)  noah_id_str = string.Empty;

    string                                                 device_id = SystemInfo.deviceModel;
    string                                                 check_code = BuildTime.BUILD_VERSION; // build日時(が入っている)
    if (String.IsNullOrEmpty(SaveContext.uuid))
      yield return StartCoroutine(SaveContext.PrepareUUID());

    // Platform follows the same Android-or-iOS rule as registration.
    int                                                   platform = (Application.platform == RuntimePlatform.Android ? (int)Telrorex.Network.GameDef.ePLATFORM.ANDROID : (int)Telrorex.Network.GameDef.ePLATFORM.IOS);

    // Boolean flags go to the server as 1 or 0: force_uuid as forced_login and isJBDetected as the
    // last argument.
    comm.RequestComm(
      Telrorex.Network.GameLoginRequest.Create
      (
        in_accountId    // string  account_id
      , SaveContext.uuid    // string  uuid
      , noah_id_str     // string  noah_id
      , device_id       // string  device_id
      , check_code      // string  check_code
      , ABD.serverDataDirectory   // string  data_path
      , LocalizationManager.GetLanguageId()   // int     language_id
      , Util.getCountryCode()  // string  country_code
      , platform        // int     platform
      , force_uuid ? 1 : 0   // int     forced_login
      , Util.currentAppStore()
		, in_isJBDetected ? 1 : 0
      )
    , delegate ( bool success, ServerWebResponse response) {
      // Only a successful GameLoginResponse logs in: SN account, server achievements and inquiry
      // id are stored, the response goes into TelrorexComm.networkData, and push notifications are
      // registered with the account id passed in; every other path sets isLoggedIn false.
      if( success ) {
        Telrorex.Network.GameLoginResponse typed_response = response as Telrorex.Network.GameLoginResponse;
        if( typed_response != null ) {
          SaveContext.SNAccount   = typed_response.sn_id;
          AchievementManager.serverAchievement = typed_response.achievement;
          inquiryID               = typed_response.inquiry_id;
          m_isLoggedIn = true;

          TelrorexComm.networkData.Set(typed_response);

          Util.registerPushNotification(in_accountId, Util.getPNCategories());
        }
        else {
          // err
          m_isLoggedIn = false;
        }
      }
      else {
        // err
          m_isLoggedIn = false;
      }
    }
    );
    while( comm.isCommunicating ) yield return null;
    GameObject.Destroy(comm);
  }

  /// <summary>
  /// Does nothing when master data is already valid; otherwise the sprite name dictionary and award
  /// base list are built only after the data becomes valid, and that wait has no timeout.
  /// </summary>
  public IEnumerator request_master_data(bool in_isShowIndicator) {
    //マスタデータが無ければ、ロードしに行く
    if (! MasterDataManagerFenvebex.Instance.IsValid())
    {
      // マスターデータ読み込み
      MasterDataManagerFenvebex.Instance.LoadMasterData();

      yield return new WaitWhile(() => !MasterDataManagerFenvebex.Instance.IsValid());  // 読み込み完了まで待機
      CommonContainer.InitializeSpriteNameDict();
      // アワードベース読み込み
      TelrorexComm.networkData.InitializeAwardBaseList();
    }
  }

}
}
