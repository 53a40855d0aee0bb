/*
 * Plays the puzzle's background cutscene as a chain of acts in the order of eAct. A load request
 * picks a parameter set and id, resolves the two BGM tracks and queues asset loads for every act
 * prefab and for any atlas or props. Initialize then builds one hidden object per act and shows
 * PrePerformance. Begin moves on to Introduction and starts the normal BGM. After that, Update
 * moves to the next act whenever the current non-looping animation finishes, and each move may
 * push the river's progress index. The shared state is the current act, its act_param_t and the
 * per-act dictionary, so a load request must come before Initialize, and Initialize before Begin.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Telrorex
{
  public class PuzzleCutScene : Framework.SingletonBase<PuzzleCutScene>
  {
    // 外部から、今やってるカットシーンのフィーバー曲のみ取得するために追加
    public static Telrorex.sound.eBGM_ID currentFeverBgmId
    {
      get
      {
        return Instance.m_feverBgmId;
      }
    }
    
    // --- パラメータ ---
    public enum BgAnimType : int
    {
      FairyTale = 0,
      Special,
      EventPrerelease, 
    };
    
    [System.Serializable]
    public class BgAnimParam
    {
      public string m_rootPath = null;
      [ArrayEnumLabel( typeof(eAct) ), Space(8)]
      public string[] m_actFileFormatArray;
    }
    
    [System.Serializable]
    public class EventPrereleaseParam : BgAnimParam
    {
      [Space(8)]
      public string m_propRootPath = null;
      [Space(8), ArrayEnumLabel( typeof(eAct) )]
      public string[] m_propFileFormatArray;
      [Space(8), ArrayEnumLabel( typeof(eAct) )]
      public string[] m_propAttachNodeNameArray;
    }
    
    public BgAnimParam m_fairyTale = null;

    [Space(8)]
    public BgAnimParam m_special = null;

    [Space(8)]
    public EventPrereleaseParam m_eventPrerelease = null;
    
    /// <summary>
    /// Loaded lazily by GetFairytaleAtlasId; maps an id to an atlas id.
    /// </summary>
    public string m_fairytaleAtlasMapDataPath = null;

    /// <summary>
    /// Format whose {0} is the atlas id and {1} is the quality tag for the current
    /// Framework.ABD.QualityMode.
    /// </summary>
    public string m_fairytaleAtlasPathFormat = null;
    
    public GameObject m_hooActPrefab = null;

    // --- 進行管理 ---
    private BgAnimType m_currentBgAnimType = BgAnimType.FairyTale;
    private BgAnimParam m_currentBgAnimParam = null;
    private int m_currentBgAnimId = 0;
    private int m_currentCharaId = 0;

    private GameObject[] m_prefabArray = null;
    private eAct m_currentAct = eAct.PrePerformance;
    private act_param_t m_currentActParam = null;
    /// <summary>
    /// Filled by initialize with one entry per act and emptied by clear_all_scene before each
    /// rebuild.
    /// </summary>
    private Dictionary<eAct, act_param_t> m_actParamDict = new Dictionary<eAct, act_param_t>();

    // --- サウンド管理 ---
    private Telrorex.sound.eBGM_ID m_normalBgmId;
    private Telrorex.sound.eBGM_ID m_feverBgmId;
    private Framework.sound.HandleOfBGM m_normalBgmhandle = null;
    private Framework.sound.HandleOfBGM m_feverBgmHandle = null;
    
    // --- ポーズ管理 ---
    private ParticleSystem[] m_pauseParticleSystemArray = null;
    
    // --- シーン選択設定 ---
    private bool m_disableChangeScene = false;

    /// <summary>
    /// Holds one act's instantiated object, its first child Animator and the length of its clip.
    /// </summary>
    private class act_param_t
    {
      public GameObject m_gameObject = null;
      public Animator m_animator = null;
      public float m_animLength;

      /// <summary>
      /// A looping state gets length 0, so it adds nothing to total or elapsed time in
      /// calc_progress_param.
      /// </summary>
      public void InitAnimLength()
      {
        AnimatorStateInfo info = m_animator.GetCurrentAnimatorStateInfo( 0 );
        m_animLength = info.loop ? 0f : info.length;
      }


      public float animLength
      {
        get { return m_animLength; }
      }

      /// <summary>
      /// Elapsed seconds in the current state, for example normalizedTime 0.5 on a 30 s clip gives
      /// 15. This can go past the length once the clip ends, and gives 0 when no length was
      /// recorded.
      /// </summary>
      public float animProgress
      {
        get
        {
          AnimatorStateInfo info = m_animator.GetCurrentAnimatorStateInfo( 0 );
          return ( m_animLength > 0f )
            ? (info.normalizedTime * m_animLength)
              : 0f;
        }
      }

      public void Show()
      {
        m_gameObject.SetActive(true);
      }

      public void Hide()
      {
        m_gameObject.SetActive(false);
      }
    }

    public enum eAct
    {
      PrePerformance,
      Introduction,
      Development,
      Turn,
      Conclusion,
      Revue,
    }

    /// <summary>
    /// Loads the map data on first use and reuses it afterwards. Callers treat a negative id as
    /// meaning there is no atlas.
    /// </summary>
    int GetFairytaleAtlasId(int fairytaleId)
    {
      if ( m_fairytaleAtlasMapData == null ) {
        m_fairytaleAtlasMapData = Framework.ResourceLoader.Load<FairytaleAtlasMapData>(m_fairytaleAtlasMapDataPath);
      }
      
      return m_fairytaleAtlasMapData.GetAtlasId(fairytaleId);
    }
    
    FairytaleAtlasMapData m_fairytaleAtlasMapData = null;

    protected override void OnSingletonAwake()
    {
    }

    /// <summary>
    /// Stops both BGM tracks so nothing keeps playing after the singleton is destroyed.
    /// </summary>
    protected override void OnSingletonDestroy()
    {
      normal_bgm_stop();
      fever_bgm_stop();
    }

    void Start()
    {
    }

    /// <summary>
    /// Moves on by one act each time the current non-looping state reaches normalizedTime 1.
    /// Looping states never advance here. Setting disableChangeScene to true, or clearing
    /// m_currentActParam, stops this.
    /// </summary>
    void Update()
    {
      if ( m_currentActParam != null && m_currentActParam.m_animator != null
           && m_disableChangeScene == false ) {
        AnimatorStateInfo info = m_currentActParam.m_animator.GetCurrentAnimatorStateInfo( 0 );
        if ( !info.loop && info.normalizedTime >= 1f ) {
          change_scene();
        }
      }
    }

    /// <summary>
    /// Resets the chara id and takes both BGM names from the fairytale's base data.
    /// </summary>
    public static void LoadRequestByFairyTale(int in_fairytTaleId)
    {
      Instance.m_currentCharaId = 0;
      Network.FairytaleBase fairytale = TelrorexComm.GetFairytaleBase(in_fairytTaleId);
      Instance.load_request(BgAnimType.FairyTale, in_fairytTaleId, fairytale.normal_bgm_name, fairytale.fever_bgm_name);
    }
    
    /// <summary>
    /// Uses the round number as the background animation id and fixed BGM names. The prop requests
    /// come after load_request because their file names need the id it sets.
    /// </summary>
    public static void LoadRequestByEventPreRelease(Network.GameDef.ePRE_RELEASE_EVENT_ROUND in_round, int in_charaId )
    {
      Instance.load_request(BgAnimType.EventPrerelease, (int)in_round, "puzzle_w1", "puzzle_fever_w");
      
      Instance.additional_load_request_event_prerelease( in_charaId );
    }

    public static void LoadRequestBySpecial(int in_specialBgAnimId, string in_bgmNormal, string in_bgmFever)
    {
      Instance.m_currentCharaId = 0;
      Instance.load_request(BgAnimType.Special, in_specialBgAnimId, in_bgmNormal, in_bgmFever);
    }

    /// <summary>
    /// Returns the Coroutine so the caller can yield until every act object is built.
    /// </summary>
    public static Coroutine Initialize()
    {
      return Instance.StartCoroutine( Instance.initialize() );
    }
    
    public static void DoFinalization()
    {
      if ( Instance != null )
      {
        Instance.do_finalization();
      }
    }

    public static void Begin()
    {
      Instance.begin();
    }

    public static void Pause()
    {
      Instance.pause();
    }
    public static void Resume()
    {
      Instance.resume();
    }

    public static void CalcProgressParam( out float out_totalTime, out float out_progressTime )
    {
      Instance.calc_progress_param(out out_totalTime, out out_progressTime);
    }
    
    public static string GetFairytaleAtlasPath(int atlasId)
    {
      return Instance.get_atlas_prefab_filename(atlasId);
    }
    string get_atlas_prefab_filename(int atlasId)
    {
      string filePath = string.Format(m_fairytaleAtlasPathFormat, atlasId, Framework.ABD.QualityTags[Framework.ABD.QualityMode] );
      return filePath;
    }

    /// <summary>
    /// Example: format "act_{0}", id 3 and root "bg" give "bg/act_3".
    /// </summary>
    string get_bg_anim_prefab_filename(eAct in_act)
    {
      string fileFormat = m_currentBgAnimParam.m_actFileFormatArray[(int)in_act];
      string fileName = string.Format( fileFormat, m_currentBgAnimId );
      string fullPath = m_currentBgAnimParam.m_rootPath + "/" + fileName;

      return fullPath;
    }

    /// <summary>
    /// Besides returning the prop path, or null when the act has no format, this queues the chara's
    /// atlas on every call whenever the map gives a non-negative id.
    /// </summary>
    string get_prerelease_obj_filename(eAct in_act)
    {
      string fullPath = null;
      string fileFormat = m_eventPrerelease.m_propFileFormatArray[(int)in_act];
      if ( !string.IsNullOrEmpty( fileFormat ) ) {
        string fileName = string.Format(fileFormat, m_currentCharaId, m_currentBgAnimId);
        fullPath = m_eventPrerelease.m_propRootPath + "/" + fileName;
      }

      int atlasId = GetFairytaleAtlasId(m_currentCharaId);
      if (atlasId >= 0) {
        PuzzleContainer.AssetBundle.AddRequest( get_atlas_prefab_filename(atlasId) );
      }
      return fullPath;
    }

    /// <summary>
    /// Only FairyTale queues the atlas of the background id itself; the prerelease variant queues
    /// the chara's atlas instead.
    /// </summary>
    void load_request( BgAnimType in_bgAnimType, int in_bgAnimId, string in_bgmNormal, string in_bgmFever )
    {
      m_currentBgAnimType = in_bgAnimType;
      m_currentBgAnimId = in_bgAnimId;

      switch( m_currentBgAnimType )
      {
      case BgAnimType.FairyTale:
      default:
        m_currentBgAnimParam = m_fairyTale;
        break;
      case BgAnimType.EventPrerelease:
        m_currentBgAnimParam = m_eventPrerelease;
        break;
      case BgAnimType.Special:
        m_currentBgAnimParam = m_special;
        break;
      }

      // ストーリーの時だけ。キャラの立ち絵を使う
      if (m_currentBgAnimType == BgAnimType.FairyTale) {
        int atlasId = GetFairytaleAtlasId(m_currentBgAnimId);
        if (atlasId >= 0) {
          PuzzleContainer.AssetBundle.AddRequest( get_atlas_prefab_filename(atlasId) );
        }
      }
      
      // 未設定の場合はデフォルトの bgm とする。
      string bgmNormal = string.IsNullOrEmpty(in_bgmNormal) ? "puzzle_w1" : in_bgmNormal;
      string bgmFever  = string.IsNullOrEmpty(in_bgmFever)  ? "puzzle_fever_w" : in_bgmFever;

      // The ids are resolved from the names that remain after the defaults above are applied, so
      // an empty name never reaches the lookup.
      m_normalBgmId = (Telrorex.sound.eBGM_ID)Framework.CriBgmManager<Telrorex.sound.eBGM_ID>.Instance.GetBGMID(bgmNormal);
      m_feverBgmId = (Telrorex.sound.eBGM_ID)Framework.CriBgmManager<Telrorex.sound.eBGM_ID>.Instance.GetBGMID(bgmFever);
      
      // リクエスト
      foreach( eAct act in System.Enum.GetValues(typeof(eAct)) ) {
        string prefabFilename = get_bg_anim_prefab_filename(act);
        PuzzleContainer.AssetBundle.AddRequest( prefabFilename );
      }

      // BGM

      string bgmSoundFilePath = Framework.CriBgmManager<Telrorex.sound.eBGM_ID>.GetSoundFilePath(m_normalBgmId);
      // Each track needs both its .acb and .awb files. A track with no sound file path is skipped.
      if (!string.IsNullOrEmpty(bgmSoundFilePath)) {
        Framework.AssetBundleManager.LoadStorageOrDownloadFile(bgmSoundFilePath + ".acb");
        Framework.AssetBundleManager.LoadStorageOrDownloadFile(bgmSoundFilePath + ".awb");
      }
      
      bgmSoundFilePath = Framework.CriBgmManager<Telrorex.sound.eBGM_ID>.GetSoundFilePath(m_feverBgmId);
      if (!string.IsNullOrEmpty(bgmSoundFilePath)) {
        Framework.AssetBundleManager.LoadStorageOrDownloadFile(bgmSoundFilePath + ".acb");
        Framework.AssetBundleManager.LoadStorageOrDownloadFile(bgmSoundFilePath + ".awb");
      }
    }
    
    /// <summary>
    /// Queues only the props whose format is non-empty, so acts without props send no request.
    /// </summary>
    void additional_load_request_event_prerelease( int in_charaId )
    {
      m_currentCharaId = in_charaId;
      
      // リクエスト
      foreach( eAct act in System.Enum.GetValues(typeof(eAct)) ) {
        string prefabFilename = get_prerelease_obj_filename(act);
        if (!string.IsNullOrEmpty(prefabFilename)) {
          PuzzleContainer.AssetBundle.AddRequest( prefabFilename );
        }
      }
    }

    /// <summary>
    /// Rebuilds the act objects from scratch: it destroys any earlier set, then creates one object
    /// per act in the Back panel in eAct order.
    /// </summary>
    IEnumerator initialize()
    {
      clear_all_scene();

      // 順番に初期化
      foreach( eAct act in System.Enum.GetValues(typeof(eAct)) )
      {
        // 生成処理
        act_param_t act_param = new act_param_t ();

        string prefab_filename = get_bg_anim_prefab_filename(act);
        act_param.m_gameObject = Framework.SingletonBase<Framework.UiManager>.Instance.Instantiate( prefab_filename,
          Framework.UiManager.TAG_DEFAULT, Framework.UiManager.ePanel.Back );
        // 文字列からクローンを消す。
        act_param.m_gameObject.name = act_param.m_gameObject.name.Replace( "(Clone)", string.Empty );

        act_param.m_animator = act_param.m_gameObject.GetComponentInChildren<Animator>();

        // 特殊な初期化

        if ( m_currentBgAnimType == BgAnimType.EventPrerelease ) {
          initialize_sub_prerelase( act_param.m_gameObject );
        }
        
        // 一度登録したらミスらないためにまず登録
        m_actParamDict.Add( act, act_param );

        // Waiting one frame lets the Animator enter its state before InitAnimLength reads it.
        yield return null;

        // Only Introduction through Conclusion get a length; PrePerformance and Revue stay at 0,
        // so they are left out of the progress time.
        if ( eAct.Introduction <= act && act <= eAct.Conclusion ) {
          act_param.InitAnimLength();
        }

        // 非表示にしておく
        act_param.Hide();
      }

      // ゲームオブジェクト作成
      GameObject goAct = Framework.SingletonBase<Framework.UiManager>.Instance.Instantiate( m_hooActPrefab,
          Framework.UiManager.TAG_DEFAULT, Framework.UiManager.ePanel.MiddleLow );

      m_hooAct = goAct.GetComponent<PuzzleHooAct>();
      
      m_hooAct.Hide();

      // 初期状態にする
      change_scene( eAct.PrePerformance );
    }
    
    /// <summary>
    /// Looks up every act's attach node name inside this one act root and puts each prop it finds
    /// under that node.
    /// </summary>
    void initialize_sub_prerelase( GameObject in_rootObj )
    {
      foreach( eAct act in System.Enum.GetValues(typeof(eAct)) )
      {
        string name = m_eventPrerelease.m_propAttachNodeNameArray[(int)act];
        if ( !string.IsNullOrEmpty( name ) ) {
          GameObject attachObj = Framework.Utility.FindGameObject(in_rootObj, name);
          if ( attachObj != null ) {
            string fullPath = get_prerelease_obj_filename(act);
            if ( !string.IsNullOrEmpty( fullPath ) ) {
              GameObject obj = Framework.SingletonBase<Framework.UiManager>.Instance.Instantiate(fullPath, Framework.UiManager.TAG_DEFAULT, attachObj.transform );
              if (obj != null) {
                obj.name = obj.name.Replace("(Clone)", string.Empty);
              }
            }
          }
        }
      }

    }
    
    /// <summary>
    /// With no current act, Update stops advancing and pause and resume skip the animator.
    /// </summary>
    void do_finalization()
    {
      m_currentActParam = null;
    }
    
    /// <summary>
    /// Advances from PrePerformance to Introduction and starts the normal BGM.
    /// </summary>
    void begin()
    {
      // 開始ボタンなしに変更に
        change_scene();

      m_normalBgmhandle = Framework.CriBgmManager<Telrorex.sound.eBGM_ID>.Play( m_normalBgmId, 1f, 0f );      
    }

    void pause()
    {
      if ( m_currentActParam != null && m_currentActParam.m_animator != null ) {
        m_currentActParam.m_animator.speed = 0f;
        // Only systems that are playing are recorded, so resume does not start ones that were
        // stopped on purpose. The false argument leaves their child systems alone.
        m_pauseParticleSystemArray = System.Array.FindAll(m_currentActParam.m_animator.GetComponentsInChildren<ParticleSystem>(),
          (ParticleSystem p)=>{
            return p.isPlaying;
        });
        System.Array.ForEach(m_pauseParticleSystemArray, (ParticleSystem p)=>{
          p.Pause(false);
        });
      }

      // BGMを止める。
      if ( m_normalBgmhandle != null ) {
        m_normalBgmhandle.Pause();
      }
      if ( m_feverBgmHandle != null ) {
        m_feverBgmHandle.Pause();
      }
    }

    void resume()
    {
      // BGMを開始する。
      if ( m_normalBgmhandle != null ) {
        m_normalBgmhandle.Resume();
      }
      if ( m_feverBgmHandle != null ) {
        m_feverBgmHandle.Resume();
      }
      
      // The array is cleared after use, so a second resume without a pause plays nothing again.
      if( m_pauseParticleSystemArray != null )
      {
        System.Array.ForEach(m_pauseParticleSystemArray, (ParticleSystem p)=>{
          p.Play(false);
        });
        m_pauseParticleSystemArray = null;
      }

      if ( m_currentActParam != null && m_currentActParam.m_animator != null ) {
        m_currentActParam.m_animator.speed = 1f;
      }
    }
    
    PuzzleHooAct m_hooAct;

    /// <summary>
    /// PrePerformance and Introduction both map to 0, Development to 1, and so on, with Revue
    /// mapping to 4.
    /// </summary>
    int get_progress_idx( eAct in_act )
    {
      // バーのプログレスは、PrePerformance と Introduction で同じ値を使う。
      int progressIdx = Mathf.Max(0, (int)in_act - 1);
      return progressIdx;
    }


    void change_scene( eAct in_act )
    {
      change_scene_core(in_act);
      //イントロの演出切り替えの時、川もすすむ
      if ( m_currentActParam != null ) {
        PuzzleRiver.SetProgress( get_progress_idx( in_act ) );
      }
    }

    /// <summary>
    /// At Revue the next index equals Util.EnumLength, so nothing happens. Example: from
    /// PrePerformance, the old and new indexes are both 0, so the river does not move; from
    /// Introduction to Development they change from 0 to 1, so the river is set to 1.
    /// </summary>
    void change_scene()
    {
      // Idle で切り替え
      int nextIdx = (int)m_currentAct + 1;
      if( nextIdx < Util.EnumLength(typeof(eAct)) )
      {
        // 切り替える際に、idx 補正したものを考えたいため。
        int preProgressIdx = get_progress_idx( m_currentAct );
        
        // 変更
        change_scene_core((eAct)nextIdx);
        if ( m_currentActParam != null ) {
          int updateProgressIdx = get_progress_idx( m_currentAct );
          // 切り替わった際に idx が一緒になっている場合は、進めない。
          if ( preProgressIdx != updateProgressIdx ) {
            PuzzleRiver.SetProgress( updateProgressIdx );
          }
        }
      }
    }

    void show_hoo_act(int id)
    {
      m_hooAct.Show(id);
    }

    /// <summary>
    /// If in_act has no entry, m_currentActParam becomes null and m_currentAct is left unchanged,
    /// which also stops Update.
    /// </summary>
    void change_scene_core( eAct in_act )
    {
      if ( PuzzleStatics.PlayData.isRecord && in_act >= eAct.Revue ) {
        // Revue に入ってたら、立ち絵の変更実行可能にする
        PuzzleStatics.playData.m_isReachReviewStage = true;
      }

      // 現在のを消す
      if ( m_currentActParam != null ) {
        m_currentActParam.Hide();
      }

      if ( m_actParamDict.TryGetValue(in_act, out m_currentActParam ) ) {
        // 更新する
        m_currentAct = in_act;
        m_currentActParam.Show();
        show_hoo_act((int)m_currentAct);
      } else {
        m_currentActParam = null;
      }
    }
    
    /// <summary>
    /// Destroys the objects of every registered act so a second initialize does not leave older
    /// objects behind.
    /// </summary>
    void clear_all_scene()
    {
      foreach (var p in m_actParamDict)
      {
        if ( p.Value.m_gameObject != null )
        {
          // 消す
          GameObject.Destroy( p.Value.m_gameObject );
        }
      }
      
      m_actParamDict.Clear();
    }
    
    void bgm_pause()
    {
      if ( m_normalBgmhandle != null ) {
        m_normalBgmhandle.Pause();
      }
      if ( m_feverBgmHandle != null ) {
        m_feverBgmHandle.Pause();
      }
    }

    void bgm_resume()
    {
      // BGMを開始する。
      if ( m_normalBgmhandle != null ) {
        m_normalBgmhandle.Resume();
      }
      if ( m_feverBgmHandle != null ) {
        m_feverBgmHandle.Resume();
      }
    }

    void normal_bgm_stop()
    {
      if ( m_normalBgmhandle != null ) {
        m_normalBgmhandle.Stop();
      }
    }

    /// <summary>
    /// Stopping the earlier handle first means only one fever track plays at a time. The normal
    /// track is left as it is.
    /// </summary>
    void fever_bgm_play()
    {
      fever_bgm_stop();
      
      m_feverBgmHandle =  Framework.CriBgmManager<Telrorex.sound.eBGM_ID>.Play(m_feverBgmId, 1f, 0f);
    }

    void fever_bgm_stop()
    {
      if ( m_feverBgmHandle != null ) {
        m_feverBgmHandle.Stop();
      }
    }

    void calc_progress_param( out float out_totalTime, out float out_progressTime )
    {
      // Revueなら、ほぼクリア状態
      if ( m_currentAct >= eAct.Revue ) {
        out_totalTime = 120f; // 適当に120秒
        out_progressTime = out_totalTime * 1f;
      } else {
        // eAct は idx で連番の前提
        out_totalTime = 0f;
        out_progressTime = 0f;
        
        // Whole lengths are added for finished acts and live progress for the current one.
        // Example: lengths of 20, 30, 30 and 20 with Development halfway give 20+15 = 35 of 100.
        foreach( eAct act in System.Enum.GetValues(typeof(eAct)) )
        {
          act_param_t thisActParam;
          if ( m_actParamDict.TryGetValue(act, out thisActParam ) ) {
            out_totalTime += thisActParam.animLength;

            float playTime = 0f;
            if ( act < m_currentAct ) {
              playTime = thisActParam.animLength;
            } else if ( act == m_currentAct ) {
              playTime = thisActParam.animProgress; ;
            }
            out_progressTime += playTime;
          }
        }
        
        // Clamping to total minus 1 keeps progress below complete until Revue, for example 99 of
        // 100 at most.
        out_progressTime = Mathf.Clamp(out_progressTime, 0f, out_totalTime-1f);
      }
    }

    /// <summary>
    /// Nested classes give callers static access to the instance's BGM controls.
    /// </summary>
    public class BGM
    {
      public class Normal
      {
        public static void Stop()
        {
          PuzzleCutScene.Instance.normal_bgm_stop();
        }
      }

      public class Fever
      {
        public static void Play()
        {
          PuzzleCutScene.Instance.fever_bgm_play();
        }

        public static void Stop()
        {
          PuzzleCutScene.Instance.fever_bgm_stop();
        }
      }

      public static void Stop()
      {
        Normal.Stop();
        Fever.Stop();
      }
    }
    
    // 外部から、今やってるカットシーンのみ取得するために追加
    public static eAct currentAct
    {
      get
      {
        return Instance.m_currentAct;
      }
    }
    
    // CutSceneを遷移させないときのinterface
    // 事前取得用に追加
    public static bool disableChangeScene
    {
      set
      {
        Instance.m_disableChangeScene = value;
      }
    }

    // 事前取得用に追加
    public static BgAnimType currentBgAnimType
    {
      get
      {
        return Instance.m_currentBgAnimType;
      }
    }
  }
}
