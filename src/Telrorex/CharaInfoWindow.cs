/*
 * Drives the character detail window: given a character id, it fills in the name, icon, score,
 * level and skill gauges, loads the character's doll model, and builds a swipeable carousel of
 * skill pages. Setting InfoType, then CharacterList, then CharacterId fills the cached
 * CharacterBase and CharacterData, and UiStart reads them to choose a layout and start any
 * first-visit tutorial. The buttons start coroutines that talk to the server, such as level-cap
 * unlock, skill-up ticket and owner change. Each server reply is written into the shared network
 * data, the cached record is looked up again, and the display is redrawn. Static helpers turn a
 * skill definition's level parameters into up to four name/value panels, and other screens can
 * reach them through the public static set_skill_info.
 */
namespace Telrorex {
    using UnityEngine;
    using System.Collections;
    using Framework;
    using Network;
    using System.Collections.Generic;
    using System;

// キャラクター情報画面クラス
// @note CharaInfoWindow.prefabにてUIRootの子に付加されているスクリプト
public class CharaInfoWindow : UiWindow
{
    // スキルID
    private const int PERSIMMONS_SKILL_ID = 27;	                //!< オニの金棒

    // === ステータス下 ===
    [Header("- Character")]
    [SerializeField]
    private UILabel _charactorName;     //!< キャラの名前
    /// <summary>
    /// Parent transform that the loaded doll model is attached to by set_character_doll.
    /// </summary>
    [SerializeField]
    private Transform _characterRoot;   //!< キャラクタールート

    // === ステータス上(情報) ===
    [Header("- Piece")]
    [SerializeField]
    private GameObject _titleRole;	    //!< オーナーキャラかどうかのアイコン
    /// <summary>
    /// Both icon sprites are given the same sprite id from the character base when CharacterId is
    /// set.
    /// </summary>
    [SerializeField]
    private UISprite _pieceImageAdd;    //!< キャラのアイコン画像（special用）
    [SerializeField]
    private UISprite _pieceImageMul;    //!< キャラのアイコン画像（special用）
    [Header("- Story")]
    [SerializeField]
    private UILabel _storyName;         //!< ストーリーのタイトル
    [SerializeField]
    private GameObject _storyButtonObj; //!< ストーリーボタンオブジェクト
    [SerializeField]
    private UIButton _storyButton;      //!< ストーリーボタン
    [SerializeField]
    private GameObject _storyBadgeObj;  //!< ストーリーボタンのバッジ
    [Header("- Score")]
    [SerializeField]
    private UILabel _score;             //!< スコア
    [Header("- Exp/Lv")]
    [SerializeField]
    private UILabel _expLevel;          //!< 経験値/レベル
    [SerializeField]
    private UIProgressBar _expGauge;    //!< 経験値バー
    [SerializeField]
    private UILabel _expGaugeLabel;     //!< 経験値バーのパーセンテージ
    [SerializeField]
    private GameObject _expLock;        //!< レベル解放ボタン
    [Header("- Skill")]
    [SerializeField]
    private UILabel _skillLevel;        //!< スキルレベル
    [SerializeField]
    private UIProgressBar _skillGauge;  //!< スキルバー
    [SerializeField]
    private UILabel _skillGaugeLabel;   //!< スキルバーのパーセンテージ
    [SerializeField]
    private GameObject _skillUpButtonObj;//!< スキルアップボタンオブジェクト
    [SerializeField]
    private UIButton _skillUpButton;    //!< スキルアップボタン
    [SerializeField]
    private UILabel _skillExplanation;  //!< スキル説明
    [SerializeField]
    private UILabel _skillChargeNum;    //!< スキルチャージに必要な個数

    /// <summary>
    /// Holds the UIWrapContent and UICenterOnChild components that drive the skill carousel; the
    /// skill pages are created as its children.
    /// </summary>
    [SerializeField]
    private GameObject m_skillWrapObject = null;
    [SerializeField]
    private UIScrollView m_skillScrollView = null;
    /// <summary>
    /// Prefab for the first carousel page (named "00") and for level pages whose ability has no
    /// case in the stat-prefab list.
    /// </summary>
    [SerializeField]
    private GameObject m_skillDescriptionPrefab = null;
    /// <summary>
    /// Prefab for level pages whose ability is in the stat-prefab case list of set_skill_info.
    /// </summary>
    [SerializeField]
    private GameObject m_skillStatPrefab = null;
    [SerializeField]
    private UIGrid m_skillGrid = null;

    /// <summary>
    /// Indicator buttons under the carousel, one per page index; index 0 goes with the "00" page
    /// and index n with level page n, and highlightButton scales the one for the centered page.
    /// </summary>
    [SerializeField]
    private GameObject[] m_skillButton = null;

    // キャラスキルオブジェクトリスト
    private List<GameObject> m_skill = new List<GameObject>();
    /// <summary>
    /// Number of level pages added after the "00" page; m_skill then holds m_skill_num + 1 pages,
    /// and the number in each page's name equals its index in that list, which the left and right
    /// buttons depend on.
    /// </summary>
    private int m_skill_num = 0;

    /// <summary>
    /// Shown only for the owner character; IsTitleRole reads this icon's active state, not the
    /// _isTitleRole field.
    /// </summary>
    [Header("- TitleRole")]
    [SerializeField]
    private GameObject _titleRoleButtonObj;//!< オーナーキャラアイコンのボタンオブジェクト
    [SerializeField]
    private UIButton _titleRoleButton;  //!< オーナーキャラアイコンのボタン



    // 通信
    private SimServerComm _comm;
    // キャラクター情報
    private CharacterBase _chara_base = null;
    // キャラクター情報
    private CharacterData _chara_data = null;
    // オーナーキャラクターか否か
    private bool _isTitleRole = false;
    // 表示場所タイプ
    private charaInfoType _infoType = charaInfoType.normal;
    // キャラリスト
    private HomeCharactersList _characterList;
    // スキルバーがセットされているか
    private bool _skillBarIsSet = false;
    // キャラID
    private int _characterId = -1;

    // プレビューキャラクター
    private bool _is_firstExecute = false;           // 初アクセスか
    /// <summary>
    /// Each first-visit flag is true when the matching tutorial flag is not yet recorded on the
    /// server; UiStart fills them, and _is_firstExecute is their OR.
    /// </summary>
    private bool _is_firstExecuteMain = false;       // メインキャラの初アクセスか
    /// <summary>
    /// Set only when the character is not the owner; it is exclusive with the main flag because
    /// UiStart checks just one of the two.
    /// </summary>
    private bool _is_firstExecuteSub = false;        // サブキャラの初アクセスか
    /// <summary>
    /// Checked only when the character's level cap is unlockable (put_on == 1); unlock_level also
    /// reads it to make the unlock free and to send the tutorial flag.
    /// </summary>
    private bool _is_firstExecuteLevelCap = false;   // キャラ人形デモ初アクセスか
    /// <summary>
    /// Animator of the loaded doll; it stays null until set_character_doll finishes, so every use
    /// checks for null.
    /// </summary>
    private Animator _doll_animator;                 // キャラ人形アニメーター
    // チュートリアル
    private GameObject _arrowObj;       // 矢印ゲームオブジェクト
    /// <summary>
    /// True only when review_stage is 1; OnPlayTheatherClick uses it to choose between opening the
    /// story and showing the locked message.
    /// </summary>
    private bool _is_story_enabled;     // ストーリーボタン使用可能か

    // ===== プロパティ群 ======================
    public bool ButtonAvailable
    {
        // Write-only switch that shows or hides the story button, its badge, the level-cap unlock
        // button, the skill-up button and the owner button as a group; UiStart sets it first and
        // then narrows _expLock on its own.
        set {
            this._storyButtonObj.SetActive(value);
            this._storyBadgeObj.SetActive(value);
            this._expLock.SetActive(value);
            this._skillUpButtonObj.SetActive(value);
            this._titleRoleButtonObj.SetActive(value);
        }
    }
    /// <summary>
    /// Must be set before CharacterList, because the CharacterList setter reads it to decide
    /// whether to copy the owner flag.
    /// </summary>
    public charaInfoType InfoType { get { return this._infoType; } set { this._infoType = value; } }
    /// <summary>
    /// Copies the list's owner flag only on the normal screen, so in gacha mode _isTitleRole keeps
    /// its default of false.
    /// </summary>
    public HomeCharactersList CharacterList { get { return this._characterList; } set {
            this._characterList = value;
            if (this._infoType == charaInfoType.normal)
            {
                this._isTitleRole = value.m_isTitleRole;
            }
        } }
    /// <summary>
    /// Setting a positive id loads and shows everything about that character; zero or a negative id
    /// only stores the value, and UiOnDestroy then skips unloading the doll.
    /// </summary>
    public int CharacterId
    {
        get { return this._characterId; }
        set {
            // キャラIDを変更
            this._characterId = value;
            // The steps below assume the id is in the base table and among the owned characters;
            // the score and level lines read _chara_data without a null check.
            if (value > 0)
            {
                this._chara_base = TelrorexComm.GetCharacterBase(this._characterId);
                // Searches the owned character list by id; if several records share an id, the
                // first one wins.
                this._chara_data = TelrorexComm.ownCharacterDataList.Find(d => d.character_id == this._characterId);

                // キャラの名前
                CommonContainer.SetSpriteName(this._pieceImageAdd, this._chara_base.sprite_id);
                CommonContainer.SetSpriteName(this._pieceImageMul, this._chara_base.sprite_id);
                // The name array is indexed by the current language id, so it needs an entry for
                // every language.
                this._charactorName.text = this._chara_base.names[LocalizationManager.GetLanguageId()];

                // キャラの人形
                StartCoroutine(set_character_doll());

                // ストーリー
                this._storyName.text = TelrorexComm.GetFairytaleName(this._chara_base.fairytale_id);

                // スコア
                this._score.text = this._chara_data.score.ToString();

                // 経験値
                set_level_param_disp();

                // スキルデータのセット
                this.initialize_skillInfo(this._characterId);

                // スキルバーのセットがされていない場合は、スキル実行再生設定
                if (!this._skillBarIsSet)
                {
                    // SetSkillParamText sets _skillBarIsSet; if that ran before this setter, the
                    // stored skill record is not used to redraw the skill gauge.
                    set_skill_param_disp();
                }
            }
        }
    }

    // ====== メソッド群 ===========================

    /// <summary>
    /// 初期化
    /// </summary>
    protected override void UiAwake()
    {
        // The gacha scene opens this window with a different base frame.
        if (SceneManager.CurrentScene.name == "gacha")
        {
            // Assigned ahead of base.UiAwake, so any use of windowBasePrefab inside the base call
            // sees the gacha value.
            this.windowBasePrefab = Home.eWindowBasePrefab.Type1;
        }

        base.UiAwake();
        // Each window adds its own SimServerComm component, which the level-cap and skill-up
        // coroutines use for their requests.
        this._comm = gameObject.AddComponent<SimServerComm>();
    }

    /// <summary>
    /// 開始
    /// </summary>
    protected override void UiStart()
    {
        // キャラ情報がセットされている場合
        if (this._chara_base != null && this._chara_data != null)
        {
            // 初期化処理
            m_skillWrapObject.GetComponent<UICenterOnChild>().CenterOn(m_skill[0].transform);

            // Tutorials run only on the normal screen; the gacha screen never sets the first-visit
            // flags.
            if (this._infoType == charaInfoType.normal)
            {
                // メイン・サブ
                if (this._isTitleRole)
                {
                    // The owner and non-owner tutorials are exclusive: only the flag that fits
                    // this character's role is ever set.
                    this._is_firstExecuteMain = !TelrorexComm.networkData.CheckTutorialFlag(GameDef.eTUTORIAL_FLAG_TYPE.CHARACTER_MAIN);
                }
                else
                {
                    this._is_firstExecuteSub = !TelrorexComm.networkData.CheckTutorialFlag(GameDef.eTUTORIAL_FLAG_TYPE.CHARACTER_SUB);
                }
                // レベル上限
                if (this._chara_data.level_cap.put_on == 1)
                {
                    // The level-cap tutorial is considered only when the cap can be unlocked right
                    // now.
                    this._is_firstExecuteLevelCap = !TelrorexComm.networkData.CheckTutorialFlag(GameDef.eTUTORIAL_FLAG_TYPE.LEVEL_CAP);
                }
                // メイン・サブ・レベル上限
                this._is_firstExecute = this._is_firstExecuteMain || this._is_firstExecuteSub || this._is_firstExecuteLevelCap;

                // チュートリアルの矢印生成
                if (this._is_firstExecute)
                {
                    // The arrow object is created only when some tutorial will run; show_arrow and
                    // hide_arrow are reached only from those tutorial coroutines.
                    this._arrowObj = HomeManager.Instance.InitializeArrow();
                }
            }

            // オーナーキャラクター
            this._titleRole.SetActive(this._isTitleRole);
            // The icon plays its idle motion as soon as it is shown; set_title_role later waits
            // for a state tagged "stay" in this same animator.
            if (this._isTitleRole)
            {
                // メインキャラ呼吸
                var animator = this._titleRole.GetComponentInChildren<Animator>();
                if(animator != null)
                {
                    // If no animator is found under the icon, the icon is still shown, just
                    // without motion.
                    animator.Play("title_role_stay");
                }
            }

            // 画面タイプ
            switch (this._infoType)
            {
            case charaInfoType.normal:
                // This turns on the whole button group, including _expLock; the next statement
                // then hides the unlock button again unless the cap can be unlocked.
                this.ButtonAvailable = true;

                // レベル上限解除ボタンを非表示
                this._expLock.SetActive(this._chara_data.level_cap.put_on == 1);

                // 初回アクセスの場合、ボタンを一括操作不可・半透明
                if (this._is_firstExecute)
                {
                    // Every button under this window is disabled and drawn translucent while a
                    // tutorial runs; the two exceptions below turn colliders back on for specific
                    // buttons.
                    Util.SetEnableButtons(gameObject, false, true);
                    // When the story has not been reviewed, its collider is turned back on while
                    // the button itself stays disabled, and _is_story_enabled is cleared to match.
                    if (this._chara_data.review_stage == 0)
                    {
                        this._storyButton.GetComponent<Collider>().enabled = true;
                        this._storyButton.isEnabled = false;
                        this._is_story_enabled = false;
                    }
                    if (this._isTitleRole)
                    {
                        this._titleRoleButton.GetComponent<Collider>().enabled = true;
                        this._titleRoleButton.isEnabled = false;
                    }

                    // レベル上限解放チュートリアル
                    if (this._is_firstExecuteLevelCap)
                    {
                        // Only one tutorial is started, in priority order: level cap first, then
                        // owner, then non-owner.
                        StartCoroutine(this.tutorial_level_cap());
                    }
                    // メインキャラチュートリアル
                    else if (this._is_firstExecuteMain)
                    {
                        StartCoroutine(this.tutorial_title_role());
                    }
                    // サブキャラチュートリアル
                    else if (this._is_firstExecuteSub)
                    {
                        StartCoroutine(this.tutorial_not_title_role());
                    }
                }
                // 2回目以降
                else
                {
                    // On later visits the buttons are set up straight away, with no tutorial.
                    this.enable_buttons();
                }
                break;
            case charaInfoType.gacha:
                // The gacha screen hides every action button, since it only shows the character.
                this.ButtonAvailable = false;
                break;
            default:
                break;
            }
        }
    }

    /// <summary>
    /// 終了
    /// </summary>
    protected override void UiOnDestroy()
    {
        // Lets the list forget which character opened this window; a window opened without a list
        // skips this.
        if (this._characterList != null)
        {
            this._characterList.ResetPushedCharacterID();
        }

        if (this._characterId > 0)
        {
            // The doll asset was requested for this id when CharacterId was set, so it is unloaded
            // under the same id.
            this.unload_doll(this._characterId);
        }

        // The base teardown is called last, after the list and the doll asset are released.
        base.UiOnDestroy();
    }

    /// <summary>
    /// 左ボタン
    /// </summary>
    public void OnLeftSkillPush()
    {
        var uiCenter = m_skillWrapObject.GetComponent<UICenterOnChild>();
        var center = uiCenter.centeredObject;
        // Page names are zero-padded numbers, so "00" parses to 0 and "03" to 3; a centered object
        // with a non-numeric name would make Convert.ToInt32 throw.
        int num = System.Convert.ToInt32(center.name);

        // Wraps from the first page to the last; with three level pages, a left press on "00"
        // moves to index 3.
        if ( num == 0 )
        {
            num = m_skill_num;
        }
        else
        {
            num--;
        }
        // Because page names match their list indices, the parsed number is used straight as the
        // index into m_skill.
        uiCenter.CenterOn(m_skill[num].transform);

        highlightButton(num);
    }

    /// <summary>
    /// 右ボタン
    /// </summary>
    public void OnRightSkillPush()
    {
        // The public handler only forwards to on_skill_button_right.
        on_skill_button_right();
    }

    /// <summary>
    /// キャラのスキルデータのセット
    /// </summary>
    /// <param name="characterID">Character I.</param>
    private void initialize_skillInfo(int characterID)
    {
        // Builds the carousel: the "00" page first, then one page per skill level from
        // set_skill_info, then lays them out and hooks centering.
        var uiWrap = m_skillWrapObject.GetComponent<UIWrapContent>();
        var uiCenter = m_skillWrapObject.GetComponent<UICenterOnChild>();

        var content = m_skillWrapObject.transform;
        // The "00" page holds the skill description and is always shown as unlocked, whatever the
        // current skill level.
        var obj = Framework.SingletonBase<UiManager>.Instance.Instantiate(m_skillDescriptionPrefab, "home", content);
        m_skill.Add(obj);
        // The name "00" sorts first alphabetically and parses to index 0 for the left and right
        // buttons.
        obj.name = "00";

        // キャラスキル説明をセット
        var uiSkill = obj.GetComponent<UISkillDescription>();
        uiSkill.Description = this._chara_base.skill_descriptions[LocalizationManager.GetLanguageId()];
        uiSkill.IsUnlocked = true;
        // Replaces the serialized label with the charge label inside the "00" page, so later calls
        // to set_skill_charge_num write into that page.
        this._skillChargeNum = uiSkill.m_chargeNum;
        // Uses skill_lv from the character record; set_skill_param_disp later writes from
        // skill.lv, and use_skillup_ticket copies the new level into both fields.
        set_skill_charge_num(this._chara_base.skill_id, this._chara_data.skill_lv);
        this.set_skill_info(this._chara_base.skill_id);

        // The zero-padded names ("00", "01", ...) make alphabetical order match level order for up
        // to 99 pages.
        uiWrap.SortAlphabetically();
        uiWrap.WrapContent();
        m_skillScrollView.ResetPosition();
        // After the pages are rebuilt, the scroll position is reset and the bounds recalculated so
        // scrolling fits the new page count.
        m_skillScrollView.InvalidateBounds();
        m_skillGrid.Reposition();

        // From here on, whenever a drag or a CenterOn call settles on a page, on_center_skill
        // highlights its indicator button.
        uiCenter.onCenter = this.on_center_skill;
        uiCenter.Recenter();
    }

    /// <summary>
    ///  スキルがセンターに来た場合の処理
    /// </summary>
    /// <param name="obj">Object.</param>
    private void on_center_skill( GameObject obj )
    {
        // Turns the centered object back into its index by searching the page list by name; if no
        // page matches, the index is -1.
        int num = m_skill.FindIndex(d => d.name == obj.name);
        // The index found by name is passed on as the indicator button index.
        highlightButton(num);
    }

    /// <summary>
    /// ボタンを大きくする
    /// </summary>
    /// <param name="index">Index of the skill button.</param>
    private void highlightButton(int index)
    {

        // スキルのボタン表示は最大６個なので
        // それ以上表示の時は除外
        if ( index > 6 )
        {
            // Indices above 6 have no indicator button, so the call returns and leaves the current
            // highlight as it was.
            return;
        }

        // Every button is reset to normal size first, so only one button is ever enlarged.
        foreach ( GameObject skillButton in m_skillButton )
        {
            skillButton.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
        }
        // The centered page's button is drawn at 1.3 times normal size.
        m_skillButton[index].transform.localScale = new Vector3( 1.3f, 1.3f, 1.3f );
    }


    /// <summary>
    /// スキルノートの自動送り
    /// </summary>
    /// <returns>The skill Coroutine.</returns>
    private IEnumerator auto_move_skill()
    {
        while (true)
        {
            float wait_time = 5;
            while (true)
            {
                yield return new WaitForEndOfFrame();

                wait_time -= UnityEngine.Time.unscaledDeltaTime;
                if (wait_time <= 0.0f) {
                    this.on_skill_button_right();
                    wait_time = 3.0f;
                }
            }
        }
    }

    /// <summary>
    /// スキルの右ボタン
    /// </summary>
    private void on_skill_button_right()
    {
        var uiCenter = m_skillWrapObject.GetComponent<UICenterOnChild>();
        var center = uiCenter.centeredObject;
        // Reads the current page the same way as the left button, by parsing the zero-padded name.
        int num = System.Convert.ToInt32(center.name);

        // Wraps from the last level page back to "00"; with three level pages, a right press on
        // "03" moves to index 0.
        if ( num >= m_skill_num )
        {
         num = 0;
        }
        else
        {
          num++;
        }
        // Centering triggers the onCenter callback as well, and the direct highlight call below
        // gives the same result.
        uiCenter.CenterOn(m_skill[num].transform);

        highlightButton(num);
    }

    /// <summary>
    /// キャラを顕現させるボタン
    /// </summary>
    public void OnPushLockButton()
    {
        CriSeManager<sound.eSE_ID>.Play(sound.eSE_ID.sys_select);
        // The select sound plays at once, before the unlock dialog opens.
        StartCoroutine(this.unlock_level());
    }

    /// <summary>
    /// スキル上昇チケット使用ボタン
    /// </summary>
    public void OnPushSkillupButton()
    {
        CriSeManager<sound.eSE_ID>.Play(sound.eSE_ID.sys_select);
        // The select sound plays at once, before the ticket dialog opens.
        StartCoroutine(this.use_skillup_ticket());
    }

    /// <summary>
    /// オーナーキャラボタン
    /// </summary>
    public void SetTitleRole()
    {
        // Runs the owner-change request and its animation as a coroutine.
        StartCoroutine(this.set_title_role());
    }

    /// <summary>
    /// スキルの経験値をセットする
    /// </summary>
    public void SetSkillParamText(int in_exp, int in_need_exp, int in_level, int in_max)
    {
        // スキルバーがセットされた
        this._skillBarIsSet = true;

        // Shows the skill level as "level/max", for example "3/5".
        this._skillLevel.text = string.Format("{0}/{1}", in_level, in_max);
        set_skill_progress_bar(in_exp, in_need_exp, in_level, in_max);
        // Reads _chara_base.skill_id, so CharacterId must already have been set to a valid
        // character.
        set_skill_charge_num(this._chara_base.skill_id, in_level);
    }

    /// <summary>
    /// 全ボタンのenabled操作
    /// </summary>
    /// <param name="in_enable">活性化するか</param>
    public void SetEnableButtonAll(bool in_enable)
    {
        // Collects every UIButton in this window's hierarchy, including those on inactive
        // children.
        var buttons = this.GetComponentsInChildren<UIButton>();
        foreach(var btn in buttons)
        {
            btn.isEnabled = in_enable;
        }
    }

    /// <summary>
    /// サブキャラアイコンボタン初期設定
    /// </summary>
    public Vector3 Tutorial_TitleButtonEnableAndPosition()
    {
        // Enables only the owner button and returns its world position, for example to place a
        // tutorial arrow on it.
        this._titleRoleButton.isEnabled = true;
        return this._titleRoleButton.transform.position;
    }

    /// <summary>
    /// オーナーかどうか
    /// </summary>
    public bool IsTitleRole()
    {
        // Follows the icon's visibility: it is true after set_title_role shows the icon, or when
        // UiStart showed it for the owner.
        return this._titleRole.activeSelf;
    }

    // ===== プライベートメソッド ===========
    #region プライベートメソッド

    /// <summary>
    /// 経験値バーのパーセンテージをセット
    /// </summary>
    public void setLevelBarPercent(int chara_level)
    {
        // The bar counts as full once the given level reaches the character's max_level.
        this.setProgressBarPercent(this._expGauge, this._expGaugeLabel, chara_level >= this._chara_data.max_level);
    }

    /// <summary>
    /// スキルバーのパーセンテージをセット
    /// </summary>
    public void setSkillBarPercent(bool in_maxLevelReach)
    {
        // The caller decides whether the skill is at its maximum level; set_skill_progress_bar
        // passes lv >= max_lv.
        this.setProgressBarPercent(this._skillGauge, this._skillGaugeLabel, in_maxLevelReach);
    }

    /// <summary>
    /// 各プログレスバーのパーセンテージをセットする
    /// </summary>
    /// <param name="in_curProgressBar"></param>
    /// <param name="in_maxLevelReach"></param>
    private void setProgressBarPercent(UIProgressBar curProgressBar, UILabel in_label, bool in_maxLevelReach)
    {
        // Reads the value already set on the bar, so callers must set the bar's value before this
        // call.
        float progressValue = curProgressBar.value;
        if (!in_maxLevelReach)
        {
            // Rounds the fraction to a whole percent: 0.456 shows "46%", and a bar clamped to 0.99
            // shows "99%".
            in_label.text = (Mathf.RoundToInt(progressValue * 100)) + "%";
        }
        else
        {
            // At maximum level the bar is forced full and the label shows localized max-level text
            // instead of a percentage.
            curProgressBar.value = 1.0f;
            in_label.text = Localization.Get("CHARA_INFO_LEVEL_MAX");
        }
    }

    /// <summary>
    /// キャラ人形クリック時
    /// </summary>
    public void OnDollClick()
    {
        if (this._doll_animator != null)
        {
            // Sets the animator's "greeting" bool; nothing here resets it to false.
            this._doll_animator.SetBool("greeting", true);
        }
    }

    /// <summary>
    /// ストーリー再生ボタン
    /// </summary>
    public void OnPlayTheatherClick()
    {
        // A story that has not been reviewed still reacts to a click, but only with the
        // locked-story message.
        if(this._is_story_enabled == false)
        {
            StartCoroutine(this.play_theather_click());
        }
        else
        {
            // A story that has been reviewed is handed to the character list along with the
            // character's tale id.
            this._characterList.OnPushStory(this._chara_data, this._chara_base.fairytale_id);
        }
    }

    /// <summary>
    /// Shows the locked-story confirmation and ends when the player closes it.
    /// </summary>
    private IEnumerator play_theather_click()
    {
        var handle = UiDialogFactory.OpenConfirmation(
            "CHARA_INFO_UNLOCK_TITLE",
            "CHARA_INFO_UNLOCK_MESSAGE",
            UiManager.ePanel.Middle, false, false);
        yield return StartCoroutine(handle.WaitForResponse());
    }

    /// <summary>
    /// キャラ人形設定
    /// </summary>
    /// <returns>The character doll.</returns>
    private IEnumerator set_character_doll()
    {
        // With no CommonContainer instance, no doll is loaded and _doll_animator stays null.
        if (CommonContainer.Instance != null)
        {
            // Queues the character's asset bundle; the load call below then loads it from storage
            // or downloads it.
            CommonContainer.AssetBundle.Character.AddRequest(this._characterId);

            // The doll is created only after this load has finished.
            yield return StartCoroutine(AssetBundleManager.LoadStorageOrDownloadExec(null, null));

            var doll = CommonContainer.InstantiateCharacter(this._characterId);
            // If the model cannot be created, the root stays empty and clicks on the doll do
            // nothing.
            if (doll != null)
            {
                // Passing false keeps the model's local position, rotation and scale relative to
                // the character root.
                doll.transform.SetParent(this._characterRoot, false);
                this._doll_animator = doll.GetComponent<Animator>();
                if (this._doll_animator != null)
                {
                    // Starts the doll in its idle motion; the level-cap unlock later waits for a
                    // state tagged "stay".
                    this._doll_animator.Play("character_mot_stay");
                }
            }
        }
    }

    /// <summary>
    /// キャラ人形破棄
    /// </summary>
    /// <param name="in_id">キャラID</param>
    private void unload_doll(int in_id)
    {
        // Unloading needs both steps: queue the character bundle, then run the unload.
        CommonContainer.AssetBundle.Character.UnloadRequest(in_id);
        AssetBundleManager.UnloadExec();
    }

    /// <summary>
    /// 引き出し長へ設定
    /// </summary>
    /// <returns></returns>
    private IEnumerator set_title_role()
    {
        CriSeManager<sound.eSE_ID>.Play(sound.eSE_ID.sys_ok);

        // All buttons are disabled and drawn translucent until the change is finished, so they
        // can't be pressed again during the request.
        Util.SetEnableButtons(gameObject, false, true);

        // Waits for the server request that makes this character the owner.
        yield return StartCoroutine(TelrorexComm.Instance.Coroutine_RequestChangeChara(this._characterId));
        // The owner icon is shown after the request finishes.
        this._titleRole.SetActive(true);

        // メインキャラ呼吸終了まで待機
        var animator = this._titleRole.GetComponentInChildren<Animator>();
        if (animator != null)
        {
            // Waits frame by frame until the icon's animator is in a state tagged "stay", so the
            // buttons come back only after the icon's motion settles.
            while (animator.GetCurrentAnimatorStateInfo(0).IsTag("stay") == false)
            {
                yield return null;
            }
        }

        // メインキャラクター戻す処理
        this._isTitleRole = true;
        // Updates the local flag and the list after the wait, so the list shows the new owner only
        // once the animation is done.
        this._characterList.SetTitleRole(this._characterId);

        Util.SetEnableButtons(gameObject, true, false);
        // enable_buttons now disables the owner button, since _isTitleRole is true.
        this.enable_buttons();
    }

    /// <summary>
    /// キャラレベル上限解放
    /// </summary>
    /// <returns></returns>
    private IEnumerator unlock_level()
    {
        // レベル上限解放か参照
        var _level_cap = this._chara_data.level_cap;
        // Reads the coin balance once, when the coroutine starts; the check below compares it with
        // the unlock price.
        int _coin = TelrorexComm.userData.coin;
        bool is_coin_ok = false;

        UiDialogHandle handle;
        // The item-use dialog opens when the player has enough coins or this is the level-cap
        // tutorial; otherwise a plain message about the price opens.
        if (_level_cap.need_coin <= _coin || this._is_firstExecuteLevelCap)
        {
            // 金額かチュートリアルならここクリア
            is_coin_ok = true;

            // ダイアログ
            string msg = LocalizationManager.Get("CHARA_INFO_MAX_LEVEL_RESULT");
            // Fills the placeholders with the current and next level caps; for example, with
            // now_max 50 and next_max 60 the message shows 50 and 60.
            msg = msg.Replace("[before]", _level_cap.now_max.ToString());
            msg = msg.Replace("[after]", _level_cap.next_max.ToString());
            // During the tutorial the dialog shows a price of 0 instead of need_coin.
            handle = UiDialogFactory.OpenItemUse(
                "CHARA_INFO_MAX_LEVEL_TITLE",
                msg,
                GameDef.ePRIZE_TYPE.DP, 0,
                this._is_firstExecuteLevelCap ? 0 : _level_cap.need_coin,
                UiManager.ePanel.Middle, false);
        }
        else
        {
            // ダイアログ
            string msg = LocalizationManager.Get("CHARA_INFO_MAX_LEVEL_MESSAGE");
            // The short-of-coins message shows the full price needed in the "[coin]" placeholder.
            msg = msg.Replace("[coin]", _level_cap.need_coin.ToString());
            handle = UiDialogFactory.OpenConfirmation(
                "CHARA_INFO_MAX_LEVEL_TITLE", msg,
                UiManager.ePanel.Middle, false, false);
        }
        // 選択
        yield return StartCoroutine(handle.WaitForResponse());
        // When the player is short of coins, the coin shop opens after the message closes,
        // whatever button was pressed.
        if (is_coin_ok == false)
        {
            // コインショップへ
            StartCoroutine(ShopManager.Instance.OpenLackMoneyProcess(HomeShopMoney.eShopType.COIN, UiManager.ePanel.Middle));
        }
        else if (handle.Result == UiDialogHandle.eResult.Yes)
        {
            // レベル上限解放リクエスト
            bool ok = false;
            // The callback sets ok when it gets a level-cap response and ng otherwise, so exactly
            // one of the two ends the wait below.
            bool ng = false;
            GameUnlockCharaLevelCapResponse cap_response = null;
            // The buttons stay disabled from here until the end of this branch, whether the
            // request succeeds or fails.
            Util.SetEnableButtons(gameObject, false, true);
            // The request's second argument is 1 during the tutorial and 0 otherwise.
            this._comm.RequestComm(
                GameUnlockCharaLevelCapRequest.Create(this._characterId, this._is_firstExecuteLevelCap ? 1 : 0),
                    delegate (bool success, ServerWebResponse response) {
                if (success)
                {
                    cap_response = response as GameUnlockCharaLevelCapResponse;
                }
                // A successful call whose response is not a level-cap response counts as a
                // failure.
                if (cap_response != null) { ok = true; }
                else { ng = true; }
            }, null);
            // Waits frame by frame until the callback has set one of the two flags.
            while (!ok && !ng)
            {
                yield return new WaitForEndOfFrame();
            }

            if (ok)
            {
                // キャラ情報とレベル上限解放情報更新
                TelrorexComm.networkData.Set(cap_response);
                // The cached record is looked up again from the owned list after the network data
                // update, so the new level cap is what gets shown.
                this._chara_data = TelrorexComm.ownCharacterDataList.Find(d => d.character_id == this._characterId);
                // The tutorial flag is recorded only after the unlock succeeded, so a failed
                // request leaves the tutorial to run on the next visit.
                if (this._is_firstExecuteLevelCap)
                {
                    // チュートリアルフラグ
                    TelrorexComm.SendTutorialFlag(GameDef.eTUTORIAL_FLAG_TYPE.LEVEL_CAP, false);
                }
                // The cap is now unlocked, so the unlock button is hidden.
                this._expLock.SetActive(false);
                // 経験値ゲージ更新
                this.set_level_param_disp();
                // Tells the character list to redraw this character's level gauge too.
                this.CharacterList.RefreshLevelGauge(this._chara_data.character_id);

                // レベル上限解放アニメーション
                if (this._doll_animator != null)
                {
                    // The "Lvup" bool starts the unlock animation on the doll.
                    this._doll_animator.SetBool("Lvup", true);
                    // Waits one frame so the animator can leave the idle state before the wait
                    // below checks for "stay"; without it, the loop could end at once.
                    yield return new WaitForEndOfFrame();
                    while (this._doll_animator.GetCurrentAnimatorStateInfo(0).IsTag("stay") == false)
                    {
                        yield return null;
                    }
                }

                // 通知
                handle = UiDialogFactory.OpenConfirmation(
                    "DIALOG_INFORMATION",
                    "CHARA_INFO_UNLEASHED_LEVEL",
                    UiManager.ePanel.Middle, false, false);
                // The notice is shown after the doll animation, and the coroutine waits until it
                // is closed.
                yield return StartCoroutine(handle.WaitForResponse());

                // チュートリアル
                if (this._is_firstExecuteLevelCap)
                {
                    // The after-unlock tutorial dialogue runs before the buttons are turned back
                    // on.
                    yield return StartCoroutine(this.tutorial_level_cap_after());
                }
            }
            // ボタン解除
            Util.SetEnableButtons(gameObject, true, false);
            // enable_buttons also sets up the story button and badge from the record that was just
            // looked up again.
            this.enable_buttons();
        }
    }

    /// <summary>
    /// スキルアップチケット使用
    /// </summary>
    private IEnumerator use_skillup_ticket()
    {
        // アイテム使用ダイアログを開く
        string msg = LocalizationManager.Get("CHARA_INFO_SKILL_UP_ITEM");
        // Shows how many skill-up tickets the player has in the "[n]" placeholder.
        msg = msg.Replace("[n]", TelrorexComm.skillUpTicket.ToString());
        // The labels are passed in the order "DIALOG_NO", then "DIALOG_YES"; only a Yes result
        // sends the request.
        var handle = UiDialogFactory.OpenYesNo(
            "CHARA_INFO_SKILL_TICKET", msg,
            "DIALOG_NO", "DIALOG_YES",
            UiManager.ePanel.Middle, false);
        yield return StartCoroutine(handle.WaitForResponse());

        // スキルアップ実行
        if (handle.Result == UiDialogHandle.eResult.Yes)
        {
            // スキルアップリクエスト
            GameSkillUpCharacterResponse skillup_response = null;
            // The shared network data is updated inside the callback, and only when the response
            // has the skill-up type.
            this._comm.RequestComm(GameSkillUpCharacterRequest.Create(this._characterId), delegate (bool success, ServerWebResponse response) {
                if (success)
                {
                    skillup_response = response as GameSkillUpCharacterResponse;
                    if(skillup_response != null) TelrorexComm.networkData.Set(skillup_response);
                }
            }, null);
            // Unlike unlock_level, this waits on the comm component's isCommunicating flag instead
            // of on flags set in the callback.
            while (this._comm.isCommunicating)
            {
                yield return null;
            }

            // 経験値増加ダイアログ
            if (skillup_response != null)
            {
                // The result dialog opens first; the skill display behind it is then redrawn
                // before the coroutine waits for the dialog to close.
                handle = UiDialogFactory.OpenConfirmation("CHARA_INFO_SKILL", "CHARA_INFO_GET_SKILL_EXP", UiManager.ePanel.Middle, false, false);

                // スキル経験値のみ更新
                int id = this._chara_data.character_id;
                // The record is looked up again in the owned list, and the returned skill values
                // are then copied into it field by field.
                this._chara_data = TelrorexComm.ownCharacterDataList.Find(d => d.character_id == id);
                this._chara_data.skill.exp    = skillup_response.skill.exp;
                this._chara_data.skill.lv     = skillup_response.skill.lv;
                // skill_lv is kept equal to skill.lv, because the carousel page setup reads
                // skill_lv while the gauges read skill.lv.
                this._chara_data.skill_lv     = skillup_response.skill.lv;
                this._chara_data.skill.max_lv = skillup_response.skill.max_lv;
                this._chara_data.skill.need_exp = skillup_response.skill.need_exp;

                // スキル値を再表示
                this.set_skill_param_disp();
                // Waits until the gain dialog is closed before any level-up message.
                yield return StartCoroutine(handle.WaitForResponse());

                // スキルレベルが上がった
                if (skillup_response.skill_old.lv != skillup_response.skill.lv)
                {
                    // A second dialog is shown only when the skill level changed, with the old and
                    // new levels in it.
                    msg = LocalizationManager.Get("CHARA_INFO_SKILL_LEVEL_UP");
                    msg = msg.Replace("[before]", skillup_response.skill_old.lv.ToString());
                    msg = msg.Replace("[after]", skillup_response.skill.lv.ToString());
                    handle = UiDialogFactory.OpenConfirmation("CHARA_INFO_SKILL", msg, UiManager.ePanel.Middle, false, false);
                    yield return StartCoroutine(handle.WaitForResponse());
                }
            }
        }
    }

    /// <summary>
    /// スキル画面のプログレスバーを設定する
    /// </summary>
    /// <param name="in_data"></param>
    private void set_skill_progress_bar(int skill_exp, int skill_need_exp, int skill_lv, int skill_lv_max)
    {
        // 経験値バーの値を設定
        float progressValue = 0.0f;
        // A need of 0 shows as a full bar, which also avoids dividing by zero.
        if (skill_need_exp == 0)
        {
            progressValue = 1.0f;
        }
        else
        {
            // Only an exact match fills the bar; any other ratio is clamped to 0..0.99, so exp 99
            // of 100 gives 0.99 and an over-full exp 150 of 100 also gives 0.99.
            progressValue = (skill_exp == skill_need_exp) ? 1.0f : Mathf.Clamp((float)skill_exp / (float)skill_need_exp, 0.0f, 0.99f);
        }
        this._skillGauge.value = progressValue;
        // The label is set after the bar's value, because setProgressBarPercent reads the value
        // back.
        this.setSkillBarPercent(skill_lv >= skill_lv_max);
    }

    /// <summary>
    /// チャージに必要な個数を設定する
    /// </summary>
    /// <param name="in_skill_id"></param>
    /// <param name="in_skill_lv"></param>
    private void set_skill_charge_num(int in_skill_id, int in_skill_lv)
    {
        // Loads the skill definition again on every call.
        SkillDefinition skillDef = CommonContainer.LoadSkillDefinition(in_skill_id);
        // Skill levels are 1-based here, so level 3 reads m_levelParamArray[2]; a level below 1
        // would give a negative index.
        this._skillChargeNum.text = skillDef.m_skillData.m_levelParamArray[in_skill_lv - 1].m_chargePieceNum.ToString();
    }

    /// <summary>　
    /// スキルステータスの表示の初期化（グラスのスリッパ)
    /// </summary>
    /// <param name="ui_skill">Ui skill.</param>
    /// <param name="param">Parameter.</param>
    private static void parseAppleBombData(UISkillDescription ui_skill, SkillData.LevelParam param)
    {
        // The parse helpers all write into panels 0 to 3 and hide unused ones, so the skill prefab
        // must have at least four panels.
        ui_skill.panels[0].Name = Localization.Get("CHARA_INFO_GLASS_SLIPPERS");
        // Shows the number of spawn positions, i.e. the length of the position array.
        ui_skill.panels[0].Value = param.m_appleBombParam.m_createPosArray.Length.ToString();

        ui_skill.panels[1].Name = Localization.Get("CHARA_INFO_EFFECT_RANGE");
        // The radius is turned into a size word instead of being shown as a number.
        float radious = param.m_appleBombParam.m_radius;
        string radiousString = Localization.Get("CHARA_INFO_SMALLEST");

        // The checks use strict greater-than and run from the largest down: a radius of 0.30 is
        // Large, exactly 0.29 is Medium, and 0.24 or less is Smallest.
        if (radious > 0.34)
        {
            radiousString = Localization.Get("CHARA_INFO_LARGEST");
        }
        else if (radious > 0.29)
        {
            radiousString = Localization.Get("CHARA_INFO_LARGE");
        }
        else if (radious > 0.24)
        {
            radiousString = Localization.Get("CHARA_INFO_MEDIUM");
        }
        else
        {
            radiousString = Localization.Get("CHARA_INFO_SMALLEST");
        }
        ui_skill.panels[1].Value = radiousString;

        ui_skill.panels[2].Name = Localization.Get("CHARA_INFO_SCORE_BONUS");
        // The score ratio is shown as its plain number, with no formatting.
        ui_skill.panels[2].Value = param.m_scoreRatio.ToString();

        ui_skill.panels[3].Name = Localization.Get("CHARA_INFO_CHARGES");
        // The charge count comes from the same level entry as set_skill_charge_num, so the two
        // agree for the same level.
        ui_skill.panels[3].Value = param.m_chargePieceNum.ToString();
    }

    /// <summary>
    /// スキルステータスの表示の初期化（ゆきのジェット)
    /// </summary>
    /// <param name="ui_skill">Ui skill.</param>
    /// <param name="param">Parameter.</param>
    private static void parseReducePieceKind(UISkillDescription ui_skill, SkillData.LevelParam param)
    {
        ui_skill.panels[0].Name = Localization.Get("CHARA_INFO_EFFECT_TIME");
        // Formats the amount with a localized seconds unit, for example "5 s", taking the number
        // from the reduce-kind parameter.
        ui_skill.panels[0].Value = string.Format("{0} {1}", param.m_reducePieceKindParam.m_reduceNum, Localization.Get("CHARA_INFO_SECONDS"));

        ui_skill.panels[1].Name = Localization.Get("CHARA_INFO_CHARGES");
        ui_skill.panels[1].Value = param.m_chargePieceNum.ToString();

        // This ability has two stats, so the last two panels are hidden.
        ui_skill.panels[2].gameObject.SetActive(false);
        ui_skill.panels[3].gameObject.SetActive(false);
    }

    /// <summary>
    /// スキルステータスの表示の初期化（シンデレラのガラスの靴)
    /// </summary>
    /// <param name="ui_skill">Ui skill.</param>
    /// <param name="param">Parameter.</param>
    private static void parseEraseRandomPiece(UISkillDescription ui_skill, SkillData.LevelParam param)
    {
        // Shows the number of pieces erased, followed by the score ratio and charge count.
        ui_skill.panels[0].Name = Localization.Get("CHARA_INFO_VANISHING_PIECES");
        ui_skill.panels[0].Value = param.m_eraseRandomePieceParam.m_eraseNum.ToString();

        ui_skill.panels[1].Name = Localization.Get("CHARA_INFO_SCORE_BONUS");
        ui_skill.panels[1].Value = param.m_scoreRatio.ToString();

        // The assignment to Name is written twice on the same panel, and it has the same effect as
        // a single one.
        ui_skill.panels[2].Name = ui_skill.panels[2].Name = Localization.Get("CHARA_INFO_CHARGES");
        ui_skill.panels[2].Value = param.m_chargePieceNum.ToString();

        ui_skill.panels[3].gameObject.SetActive(false);
    }

    /// <summary>
    /// スキルステータスの表示の初期化（ロゼッタの砂時計)
    /// </summary>
    /// <param name="ui_skill">Ui skill.</param>
    /// <param name="param">Parameter.</param>
    private static void parseChangeLargeLarge(UISkillDescription ui_skill, SkillData.LevelParam param)
    {
        // Shows the number of pieces transformed, followed by the score ratio and charge count.
        ui_skill.panels[0].Name = Localization.Get("CHARA_INFO_TRANSFORMING_PIECES");
        ui_skill.panels[0].Value = param.m_changeLargeLargeParam.m_changeNum.ToString();

        ui_skill.panels[1].Name = Localization.Get("CHARA_INFO_SCORE_BONUS");
        ui_skill.panels[1].Value = param.m_scoreRatio.ToString();

        ui_skill.panels[2].Name = ui_skill.panels[2].Name = Localization.Get("CHARA_INFO_CHARGES");
        ui_skill.panels[2].Value = param.m_chargePieceNum.ToString();

        ui_skill.panels[3].gameObject.SetActive(false);
    }

    /// <summary>
    /// スキルステータスの表示の初期化（かぐやの扇)
    /// </summary>
    /// <param name="ui_skill">Ui skill.</param>
    /// <param name="param">Parameter.</param>
    private static void parseAddSpecialPiece(UISkillDescription ui_skill, SkillData.LevelParam param)
    {
        // The appearing count is the length of the spawn position array, followed by the special
        // piece level.
        ui_skill.panels[0].Name = Localization.Get("CHARA_INFO_SP_APPEARING");
        ui_skill.panels[0].Value = param.m_addSpecialPieceParam.m_createPosArray.Length.ToString();

        ui_skill.panels[1].Name = Localization.Get("CHARA_INFO_SP_LEVEL");
        ui_skill.panels[1].Value = param.m_addSpecialPieceParam.m_pieceLevel.ToString();

        ui_skill.panels[2].Name = ui_skill.panels[2].Name = Localization.Get("CHARA_INFO_CHARGES");
        ui_skill.panels[2].Value = param.m_chargePieceNum.ToString();

        ui_skill.panels[3].gameObject.SetActive(false);
    }

    /// <summary>
    /// スキルステータスの表示の初期化（ドロシーの金平糖)
    /// </summary>
    /// <param name="ui_skill">Ui skill.</param>
    /// <param name="param">Parameter.</param>
    private static void parseJumpOutKompeito(UISkillDescription ui_skill, SkillData.LevelParam param)
    {
        // Duration comes from the level's common span field, shown with the localized seconds
        // unit.
        ui_skill.panels[0].Name = Localization.Get("CHARA_INFO_BOTTLE_TIME");
        ui_skill.panels[0].Value = string.Format("{0} {1}", param.m_span, Localization.Get("CHARA_INFO_SECONDS"));

        ui_skill.panels[1].Name = Localization.Get("CHARA_INFO_POINTS_ACQUIRED");
        ui_skill.panels[1].Value = param.m_jumpOutKompeitoParam.m_score.ToString();

        ui_skill.panels[2].Name = ui_skill.panels[2].Name = Localization.Get("CHARA_INFO_CHARGES");
        ui_skill.panels[2].Value = param.m_chargePieceNum.ToString();

        ui_skill.panels[3].gameObject.SetActive(false);
    }

    /// <summary>
    /// スキルステータスの表示の初期化（アリスのあわとり器 / オニの金棒)
    /// </summary>
    /// <param name="ui_skill">Ui skill.</param>
    /// <param name="param">Parameter.</param>
    private static void parseEraseSweepByObject(UISkillDescription ui_skill, SkillData.LevelParam param, int in_skill_id)
    {
        // Two skills share this ability and differ only in the first panel's label.
        string key = "CHARA_INFO_BUBBLES";
        // Only skill id 27 gets the persimmon label; every other skill with this ability gets the
        // bubble label.
        if( in_skill_id == PERSIMMONS_SKILL_ID )
        {
            key = "CHARA_INFO_PERSIMMONS";
        }
        ui_skill.panels[0].Name = Localization.Get(key);
        ui_skill.panels[0].Value = param.m_eraseSweepByObjectParam.m_num.ToString();

        ui_skill.panels[1].Name = Localization.Get("CHARA_INFO_SCORE_BONUS");
        ui_skill.panels[1].Value = param.m_scoreRatio.ToString();

        ui_skill.panels[2].Name = ui_skill.panels[2].Name = Localization.Get("CHARA_INFO_CHARGES");
        ui_skill.panels[2].Value = param.m_chargePieceNum.ToString();

        ui_skill.panels[3].gameObject.SetActive(false);
    }

    /// <summary>
    /// スキルステータスの表示の初期化（不思議な道具)
    /// </summary>
    /// <param name="ui_skill">Ui skill.</param>
    /// <param name="param">Parameter.</param>
    private static void parseAutoBomb(UISkillDescription ui_skill, SkillData.LevelParam param)
    {
        // This label is a fixed English word, not a localization key.
        ui_skill.panels[0].Name = "Radius";
        ui_skill.panels[0].Value = param.m_autoBombParam.m_radius.ToString();

        // Hides panels 1 to 3, so only the radius is shown.
        for( var i=1; i<4; i++ )
        {
            ui_skill.panels[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// スキルステータスの表示の初期化（シンデレラのかぼちゃの馬車)
    /// </summary>
    /// <param name="ui_skill">Ui skill.</param>
    /// <param name="param">Parameter.</param>
    private static void parseErasePeriphery(UISkillDescription ui_skill, SkillData.LevelParam param)
    {
        // Duration comes from the common span field, with the localized seconds unit.
        ui_skill.panels[0].Name = Localization.Get("CHARA_INFO_EFFECT_TIME");
        ui_skill.panels[0].Value = string.Format("{0} {1}", param.m_span, Localization.Get("CHARA_INFO_SECONDS"));

        float scale = param.m_erasePeripheryParam.m_scale;
        string scaleString = Localization.Get("CHARA_INFO_SMALLEST");

        // Strict thresholds from the largest down: a scale of 2.0 is Largest, exactly 1.5 is
        // Medium, and 1.2 or less is Smallest.
        if (scale > 1.9)
        {
            scaleString = Localization.Get("CHARA_INFO_LARGEST");
        }
        else if (scale > 1.5)
        {
            scaleString = Localization.Get("CHARA_INFO_LARGE");
        }
        else if (scale > 1.2)
        {
            scaleString = Localization.Get("CHARA_INFO_MEDIUM");
        }
        else
        {
            scaleString = Localization.Get("CHARA_INFO_SMALLEST");
        }

        ui_skill.panels[1].Name = Localization.Get("CHARA_INFO_EFFECT_RANGE");
        ui_skill.panels[1].Value = scaleString;

        ui_skill.panels[2].Name = ui_skill.panels[2].Name = Localization.Get("CHARA_INFO_CHARGES");
        ui_skill.panels[2].Value = param.m_chargePieceNum.ToString();

        ui_skill.panels[3].gameObject.SetActive(false);
    }

    /// <summary>
    /// 数字がない時はFALSE
    /// </summary>
    private static void parseNothing(UISkillDescription ui_skill)
    {
        // Hides all four panels, for a skill with no stats to show.
        for( var i=0; i<4; i++ )
        {
            ui_skill.panels[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows how many pieces are shrunk and how many micro pieces result, followed by the charge
    /// count.
    /// </summary>
    private static void parseMicroPiece(UISkillDescription ui_skill, SkillData.LevelParam param)
    {
        ui_skill.panels[0].Name = Localization.Get("CHARA_INFO_PIECES_MINIATURIZED");
        ui_skill.panels[0].Value = param.m_microPieceParam.m_changeNum.ToString();

        ui_skill.panels[1].Name = Localization.Get("CHARA_INFO_MICRO_PIECES");
        ui_skill.panels[1].Value = param.m_microPieceParam.m_microNum.ToString();

        ui_skill.panels[2].Name = Localization.Get("CHARA_INFO_CHARGES");
        ui_skill.panels[2].Value = param.m_chargePieceNum.ToString();

        ui_skill.panels[3].gameObject.SetActive(false);
    }

    /// <summary>
    /// Both labels are fixed English words, and panels 2 and 3 are hidden.
    /// </summary>
    private static void parseSweep(UISkillDescription ui_skill, SkillData.LevelParam param)
    {
        ui_skill.panels[0].Name = "Speed";
        ui_skill.panels[0].Value = param.m_eraseSweepParam.m_speed.ToString();

        ui_skill.panels[1].Name = "Radius";
        ui_skill.panels[1].Value = param.m_eraseSweepParam.m_radius.ToString();

        for( var i=2; i<4; i++)
        {
            ui_skill.panels[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Uses all four panels with fixed English labels, so nothing is hidden.
    /// </summary>
    private static void parseAbsorptionParam(UISkillDescription ui_skill, SkillData.LevelParam param)
    {
      ui_skill.panels[0].Name = "Radius";
      ui_skill.panels[0].Value = param.m_absorptionParam.m_radius.ToString();
      ui_skill.panels[1].Name = "Erase Radius";
      ui_skill.panels[1].Value = param.m_absorptionParam.m_eraseRadius.ToString();
      ui_skill.panels[2].Name = "Speed";
      ui_skill.panels[2].Value = param.m_absorptionParam.m_speed.ToString();
      ui_skill.panels[3].Name = "Destroy Span";
      ui_skill.panels[3].Value = param.m_absorptionParam.m_destroySpan.ToString();
    }

    /// <summary>
    /// Uses all four panels with fixed English labels, with the degree offset in the last one.
    /// </summary>
    private static void parseEraseRadially(UISkillDescription ui_skill, SkillData.LevelParam param)
    {
      ui_skill.panels[0].Name = "Number";
      ui_skill.panels[0].Value = param.m_eraseRadiallyParam.m_num.ToString();
      ui_skill.panels[1].Name = "Speed";
      ui_skill.panels[1].Value = param.m_eraseRadiallyParam.m_speed.ToString();
      ui_skill.panels[2].Name = "Radius";
      ui_skill.panels[2].Value = param.m_eraseRadiallyParam.m_radius.ToString();
      ui_skill.panels[3].Name = "Degree Offset";
      ui_skill.panels[3].Value = param.m_eraseRadiallyParam.m_degreeOffset.ToString();
    }

    /// <summary>
    /// The span is shown with no seconds unit here, unlike the helpers that use string.Format.
    /// </summary>
    private static void parseStickAny(UISkillDescription ui_skill, SkillData.LevelParam param)
    {
        ui_skill.panels[0].Name = Localization.Get("CHARA_INFO_EFFECT_TIME");
        ui_skill.panels[0].Value = param.m_span.ToString();

        // The chained assignment also writes the charge label into panel 2, which is hidden just
        // after.
        ui_skill.panels[1].Name = ui_skill.panels[2].Name = Localization.Get("CHARA_INFO_CHARGES");
        ui_skill.panels[1].Value = param.m_chargePieceNum.ToString();

        ui_skill.panels[2].gameObject.SetActive(false);
        ui_skill.panels[3].gameObject.SetActive(false);
    }

    /// <summary>
    /// Same layout as parseStickAny: the duration without a unit, then the charges.
    /// </summary>
    private static void parseSlip(UISkillDescription ui_skill, SkillData.LevelParam param)
    {
        ui_skill.panels[0].Name = Localization.Get("CHARA_INFO_EFFECT_TIME");
        ui_skill.panels[0].Value = param.m_span.ToString();

        ui_skill.panels[1].Name = ui_skill.panels[2].Name = Localization.Get("CHARA_INFO_CHARGES");
        ui_skill.panels[1].Value = param.m_chargePieceNum.ToString();

        ui_skill.panels[2].gameObject.SetActive(false);
        ui_skill.panels[3].gameObject.SetActive(false);
    }

    /// <summary>
    /// Duration without a unit, score ratio, and charges; panel 3 is hidden.
    /// </summary>
    private static void parseAddHugePiece(UISkillDescription ui_skill, SkillData.LevelParam param)
    {
        ui_skill.panels[0].Name = Localization.Get("CHARA_INFO_EFFECT_TIME");
        ui_skill.panels[0].Value = param.m_span.ToString();

        ui_skill.panels[1].Name = Localization.Get("CHARA_INFO_SCORE_BONUS");
        ui_skill.panels[1].Value = param.m_scoreRatio.ToString();

        ui_skill.panels[2].Name = ui_skill.panels[2].Name = Localization.Get("CHARA_INFO_CHARGES");
        ui_skill.panels[2].Value = param.m_chargePieceNum.ToString();

        ui_skill.panels[3].gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the time added, taken from the span field, then the charges.
    /// </summary>
    private static void parseAddGameTimer(UISkillDescription ui_skill, SkillData.LevelParam param)
    {
        ui_skill.panels[0].Name = Localization.Get("CHARA_INFO_TIME_ADDED");
        ui_skill.panels[0].Value = param.m_span.ToString();

        ui_skill.panels[1].Name = ui_skill.panels[2].Name = Localization.Get("CHARA_INFO_CHARGES");
        ui_skill.panels[1].Value = param.m_chargePieceNum.ToString();

        ui_skill.panels[2].gameObject.SetActive(false);
        ui_skill.panels[3].gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows only the score ratio and charges; the last two panels are hidden.
    /// </summary>
    private static void parseEraseArea(UISkillDescription ui_skill, SkillData.LevelParam param)
    {
        ui_skill.panels[0].Name = Localization.Get("CHARA_INFO_SCORE_BONUS");
        ui_skill.panels[0].Value = param.m_scoreRatio.ToString();

        ui_skill.panels[1].Name = ui_skill.panels[2].Name = Localization.Get("CHARA_INFO_CHARGES");
        ui_skill.panels[1].Value = param.m_chargePieceNum.ToString();

        ui_skill.panels[2].gameObject.SetActive(false);
        ui_skill.panels[3].gameObject.SetActive(false);
    }

    /// <summary>
    /// Duration without a unit, score ratio, and charges.
    /// </summary>
    private static void parseEraseBySmoke(UISkillDescription ui_skill, SkillData.LevelParam param)
    {
        ui_skill.panels[0].Name = Localization.Get("CHARA_INFO_EFFECT_TIME");
        ui_skill.panels[0].Value = param.m_span.ToString();

        ui_skill.panels[1].Name = Localization.Get("CHARA_INFO_SCORE_BONUS");
        ui_skill.panels[1].Value = param.m_scoreRatio.ToString();

        ui_skill.panels[2].Name = ui_skill.panels[2].Name = Localization.Get("CHARA_INFO_CHARGES");
        ui_skill.panels[2].Value = param.m_chargePieceNum.ToString();

        ui_skill.panels[3].gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows only the score ratio and charges.
    /// </summary>
    private static void parseEraseSweepByEffect(UISkillDescription ui_skill, SkillData.LevelParam param)
    {
        ui_skill.panels[0].Name = Localization.Get("CHARA_INFO_SCORE_BONUS");
        ui_skill.panels[0].Value = param.m_scoreRatio.ToString();

        ui_skill.panels[1].Name = ui_skill.panels[2].Name = Localization.Get("CHARA_INFO_CHARGES");
        ui_skill.panels[1].Value = param.m_chargePieceNum.ToString();

        ui_skill.panels[2].gameObject.SetActive(false);
        ui_skill.panels[3].gameObject.SetActive(false);
    }
    /// <summary>
    /// Shows only the score ratio and charges.
    /// </summary>
    private static void parseMagnetByEffect(UISkillDescription ui_skill, SkillData.LevelParam param)
    {
        ui_skill.panels[0].Name = Localization.Get("CHARA_INFO_SCORE_BONUS");
        ui_skill.panels[0].Value = param.m_scoreRatio.ToString();

        ui_skill.panels[1].Name = ui_skill.panels[2].Name = Localization.Get("CHARA_INFO_CHARGES");
        ui_skill.panels[1].Value = param.m_chargePieceNum.ToString();

        ui_skill.panels[2].gameObject.SetActive(false);
        ui_skill.panels[3].gameObject.SetActive(false);
    }
    /// <summary>
    /// Duration with the localized seconds unit, score ratio, and charges.
    /// </summary>
    private static void parseChangeFlowSpeed(UISkillDescription ui_skill, SkillData.LevelParam param)
    {
        ui_skill.panels[0].Name = Localization.Get("CHARA_INFO_EFFECT_TIME");
        ui_skill.panels[0].Value = string.Format("{0} {1}", param.m_span, Localization.Get("CHARA_INFO_SECONDS"));

        ui_skill.panels[1].Name = Localization.Get("CHARA_INFO_SCORE_BONUS");
        ui_skill.panels[1].Value = param.m_scoreRatio.ToString();

        ui_skill.panels[2].Name = ui_skill.panels[2].Name = Localization.Get("CHARA_INFO_CHARGES");
        ui_skill.panels[2].Value = param.m_chargePieceNum.ToString();

        ui_skill.panels[3].gameObject.SetActive(false);
    }

    /// <summary>
    /// Duration with the localized seconds unit, score ratio, and charges.
    /// </summary>
    private static void parseEraseByTouch(UISkillDescription ui_skill, SkillData.LevelParam param)
    {
        ui_skill.panels[0].Name = Localization.Get("CHARA_INFO_EFFECT_TIME");
        ui_skill.panels[0].Value = string.Format("{0} {1}", param.m_span, Localization.Get("CHARA_INFO_SECONDS"));

        ui_skill.panels[1].Name = Localization.Get("CHARA_INFO_SCORE_BONUS");
        ui_skill.panels[1].Value = param.m_scoreRatio.ToString();

        ui_skill.panels[2].Name = ui_skill.panels[2].Name = Localization.Get("CHARA_INFO_CHARGES");
        ui_skill.panels[2].Value = param.m_chargePieceNum.ToString();

        ui_skill.panels[3].gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows only the score ratio and charges.
    /// </summary>
    private static void parseEraseAreaPersistently(UISkillDescription ui_skill, SkillData.LevelParam param)
    {
        ui_skill.panels[0].Name = Localization.Get("CHARA_INFO_SCORE_BONUS");
        ui_skill.panels[0].Value = param.m_scoreRatio.ToString();

        ui_skill.panels[1].Name = ui_skill.panels[2].Name = Localization.Get("CHARA_INFO_CHARGES");
        ui_skill.panels[1].Value = param.m_chargePieceNum.ToString();

        ui_skill.panels[2].gameObject.SetActive(false);
        ui_skill.panels[3].gameObject.SetActive(false);
    }
    /// <summary>
    /// Shows only the score ratio and charges.
    /// </summary>
    private static void parseEraseMajorPiece(UISkillDescription ui_skill, SkillData.LevelParam param)
    {
        ui_skill.panels[0].Name = Localization.Get("CHARA_INFO_SCORE_BONUS");
        ui_skill.panels[0].Value = param.m_scoreRatio.ToString();

        ui_skill.panels[1].Name = ui_skill.panels[2].Name = Localization.Get("CHARA_INFO_CHARGES");
        ui_skill.panels[1].Value = param.m_chargePieceNum.ToString();

        ui_skill.panels[2].gameObject.SetActive(false);
        ui_skill.panels[3].gameObject.SetActive(false);
    }
    /// <summary>
    /// Duration with the localized seconds unit, score ratio, and charges.
    /// </summary>
    private static void parseIgnorePieceTouchByLayer(UISkillDescription ui_skill, SkillData.LevelParam param)
    {
        ui_skill.panels[0].Name = Localization.Get("CHARA_INFO_EFFECT_TIME");
        ui_skill.panels[0].Value = string.Format("{0} {1}", param.m_span, Localization.Get("CHARA_INFO_SECONDS"));

        ui_skill.panels[1].Name = Localization.Get("CHARA_INFO_SCORE_BONUS");
        ui_skill.panels[1].Value = param.m_scoreRatio.ToString();

        ui_skill.panels[2].Name = ui_skill.panels[2].Name = Localization.Get("CHARA_INFO_CHARGES");
        ui_skill.panels[2].Value = param.m_chargePieceNum.ToString();

        ui_skill.panels[3].gameObject.SetActive(false);
    }
    /// <summary>
    /// Duration with the localized seconds unit, score ratio, and charges.
    /// </summary>
    private static void parseModifySkillChargeRatio(UISkillDescription ui_skill, SkillData.LevelParam param)
    {
        ui_skill.panels[0].Name = Localization.Get("CHARA_INFO_EFFECT_TIME");
        ui_skill.panels[0].Value = string.Format("{0} {1}", param.m_span, Localization.Get("CHARA_INFO_SECONDS"));

        ui_skill.panels[1].Name = Localization.Get("CHARA_INFO_SCORE_BONUS");
        ui_skill.panels[1].Value = param.m_scoreRatio.ToString();

        ui_skill.panels[2].Name = ui_skill.panels[2].Name = Localization.Get("CHARA_INFO_CHARGES");
        ui_skill.panels[2].Value = param.m_chargePieceNum.ToString();

        ui_skill.panels[3].gameObject.SetActive(false);
    }
    /// <summary>
    /// Fallback used by the static set_skill_info for abilities with no helper of their own: it
    /// shows just the charge count.
    /// </summary>
    private static void parseChargeOnly(UISkillDescription ui_skill, SkillData.LevelParam param)
    {
        ui_skill.panels[0].Name = Localization.Get("CHARA_INFO_CHARGES");
        ui_skill.panels[0].Value = param.m_chargePieceNum.ToString();

        ui_skill.panels[1].gameObject.SetActive(false);
        ui_skill.panels[2].gameObject.SetActive(false);
        ui_skill.panels[3].gameObject.SetActive(false);
    }

    private void check_skill_abi()
    {
        for (int i = 1; i <= 32; i++) {
            SkillDefinition skillDef = CommonContainer.LoadSkillDefinition(i);
            SkillData.eAbility type = SkillData.eAbility.AppleBomb;

            foreach (SkillData.eAbility k in System.Enum.GetValues(typeof(SkillData.eAbility)))
            {
                if (skillDef.m_skillData.m_ability[k])
                {
                    type = k;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// キャラのスキルをセットする
    /// </summary>
    /// <param name="in_skill_id"></param>
    private void set_skill_info(int in_skill_id)
    {
        // Adds one carousel page per skill level after the "00" page, choosing the prefab and the
        // stat layout from the skill's ability.
        SkillDefinition skillDef = CommonContainer.LoadSkillDefinition(in_skill_id);
        // The ability is the first enum value whose flag is set, in enum order; if no flag is set,
        // AppleBomb is used.
        SkillData.eAbility type = SkillData.eAbility.AppleBomb;

        foreach (SkillData.eAbility k in System.Enum.GetValues(typeof(SkillData.eAbility)))
        {
            if (skillDef.m_skillData.m_ability[k])
            {
                type = k;
                break;
            }
        }

        // Pages are created under the carousel object, like the "00" page.
        Transform content = m_skillWrapObject.transform;
        
        //表示させたくないスキルを非表示
        for (int i = this._chara_base.skill_level_max + 1; i < 7; i++)
        {
            // Buttons from index skill_level_max + 1 up to 6 are detached and hidden, so the grid
            // lays out only the buttons for the "00" page and each level; for example, a max of 4
            // hides buttons 5 and 6.
            m_skillButton[i].transform.parent = null;
            m_skillButton[i].SetActive(false);
        }
        // The grid is laid out again once the extra buttons are gone.
        m_skillGrid.Reposition();

        // level is 0-based here: for example, a skill with 3 levels creates pages "01", "02" and
        // "03".
        for (int level = 0; level < this._chara_base.skill_level_max; level++)
        {
            GameObject obj;
            // Abilities in this list get the stat prefab; any other ability gets the description
            // prefab with its charge count set directly.
            switch (type) {
            case SkillData.eAbility.AppleBomb:
            case SkillData.eAbility.ChangeFlowSpeed:
            case SkillData.eAbility.MicroPiece:
            case SkillData.eAbility.ReducePieceKind:
            case SkillData.eAbility.AddGameTimer:
            case SkillData.eAbility.Slip:
            case SkillData.eAbility.SticksAny:
            case SkillData.eAbility.EraseByTouch:
            case SkillData.eAbility.EraseMajorPiece:
            case SkillData.eAbility.AddSpecialPiece:
            case SkillData.eAbility.EraseRandomPiece:
            case SkillData.eAbility.AutoBomb:
            case SkillData.eAbility.ChangeLargeLarge:
            case SkillData.eAbility.Absorption:
            case SkillData.eAbility.ErasePeriphery:
            case SkillData.eAbility.EraseArea:
            case SkillData.eAbility.EraseSweep:
            case SkillData.eAbility.EraseRadially:
            case SkillData.eAbility.AddHugePiece:
            case SkillData.eAbility.JumpOutKompeito:
            case SkillData.eAbility.ModifySkillChargeRatio:
            case SkillData.eAbility.EraseSweepByEffect:
            case SkillData.eAbility.EraseBySmoke:
            case SkillData.eAbility.MagnetByEffect:
            case SkillData.eAbility.EraseSweepByObject:
            case SkillData.eAbility.EraseAreaPersistently:
            case SkillData.eAbility.IgnorePieceTouchByLayer:
                obj = Framework.SingletonBase<UiManager>.Instance.Instantiate(m_skillStatPrefab, "home", content);
                break;
            default:
                obj = Framework.SingletonBase<UiManager>.Instance.Instantiate(m_skillDescriptionPrefab, "home", content);
                // Reads the 0-based entry for this page from the level array.
                obj.GetComponent<UISkillDescription>().ChargeNumb = skillDef.m_skillData.m_levelParamArray[level].m_chargePieceNum.ToString();
                break;
            }

            // スキル説明をセット
            UISkillDescription uiSkill = obj.GetComponent<UISkillDescription>();
            // Every level page also gets the full skill description in the current language.
            uiSkill.Description = this._chara_base.skill_descriptions[LocalizationManager.GetLanguageId()];

            // ArrayIndex:0、levelはないが
            // obj名からスキル解放時に表示する。
            m_skill.Add(obj);
            // Named with its 1-based level, zero-padded to two digits, so the name matches its
            // index in m_skill.
            obj.name = (level+1).ToString("D2");
            // Counts the level pages; the left and right wrap-around use this count.
            m_skill_num++;

            // 説明文
            if (level <= this._chara_data.skill_lv - 1)
            {
                // A page is unlocked when its level is at or below the current skill level: with
                // skill_lv 2, pages "01" and "02" are unlocked and "03" is not.
                uiSkill.IsUnlocked = true;
            }

            // Fills the stat panels for this level; the switch must have a case for every ability
            // the prefab switch above sends to the stat prefab.
            switch (type) {
            case SkillData.eAbility.AppleBomb:
                parseAppleBombData(uiSkill, skillDef.m_skillData.m_levelParamArray[level]);
                break;
            case SkillData.eAbility.MicroPiece:
                parseMicroPiece(uiSkill, skillDef.m_skillData.m_levelParamArray[level]);
                break;
            case SkillData.eAbility.ReducePieceKind:
                parseReducePieceKind(uiSkill, skillDef.m_skillData.m_levelParamArray[level]);
                break;
            case SkillData.eAbility.AddSpecialPiece:
                parseAddSpecialPiece(uiSkill, skillDef.m_skillData.m_levelParamArray[level]);
                break;
            case SkillData.eAbility.EraseRandomPiece:
                parseEraseRandomPiece(uiSkill, skillDef.m_skillData.m_levelParamArray[level]);
                break;
            case SkillData.eAbility.AutoBomb:
                parseAutoBomb(uiSkill, skillDef.m_skillData.m_levelParamArray[level]);
                break;
            case SkillData.eAbility.ChangeLargeLarge:
                parseChangeLargeLarge(uiSkill, skillDef.m_skillData.m_levelParamArray[level]);
                break;
            case SkillData.eAbility.Absorption:
                parseAbsorptionParam(uiSkill, skillDef.m_skillData.m_levelParamArray[level]);
                break;
            case SkillData.eAbility.ErasePeriphery:
                parseErasePeriphery(uiSkill, skillDef.m_skillData.m_levelParamArray[level]);
                break;
            case SkillData.eAbility.EraseSweep:
                parseSweep(uiSkill, skillDef.m_skillData.m_levelParamArray[level]);
                break;
            case SkillData.eAbility.EraseRadially:
                parseEraseRadially(uiSkill, skillDef.m_skillData.m_levelParamArray[level]);
                break;
            case SkillData.eAbility.JumpOutKompeito:
                parseJumpOutKompeito(uiSkill, skillDef.m_skillData.m_levelParamArray[level]);
                break;
            case SkillData.eAbility.EraseSweepByObject:
                parseEraseSweepByObject(uiSkill, skillDef.m_skillData.m_levelParamArray[level], in_skill_id);
                break;
            case SkillData.eAbility.SticksAny:
                parseStickAny(uiSkill, skillDef.m_skillData.m_levelParamArray[level]);
                break;
            case SkillData.eAbility.Slip:
                parseSlip(uiSkill, skillDef.m_skillData.m_levelParamArray[level]);
                break;
            case SkillData.eAbility.AddHugePiece:
                parseAddHugePiece(uiSkill, skillDef.m_skillData.m_levelParamArray[level]);
                break;
            case SkillData.eAbility.AddGameTimer:
                parseAddGameTimer(uiSkill, skillDef.m_skillData.m_levelParamArray[level]);
                break;
            case SkillData.eAbility.EraseArea:
                parseEraseArea(uiSkill, skillDef.m_skillData.m_levelParamArray[level]);
                break;
            case SkillData.eAbility.EraseBySmoke:
                parseEraseBySmoke(uiSkill, skillDef.m_skillData.m_levelParamArray[level]);
                break;
            case SkillData.eAbility.EraseSweepByEffect:
                parseEraseSweepByEffect(uiSkill, skillDef.m_skillData.m_levelParamArray[level]);
                break;
            case SkillData.eAbility.MagnetByEffect:
                parseMagnetByEffect(uiSkill, skillDef.m_skillData.m_levelParamArray[level]);
                break;
            case SkillData.eAbility.ChangeFlowSpeed:
                parseChangeFlowSpeed(uiSkill, skillDef.m_skillData.m_levelParamArray[level]);
                break;
            case SkillData.eAbility.EraseByTouch:
                parseEraseByTouch(uiSkill, skillDef.m_skillData.m_levelParamArray[level]);
                break;
            case SkillData.eAbility.EraseAreaPersistently:
                parseEraseAreaPersistently(uiSkill, skillDef.m_skillData.m_levelParamArray[level]);
                break;
            case SkillData.eAbility.EraseMajorPiece:
                parseEraseMajorPiece(uiSkill, skillDef.m_skillData.m_levelParamArray[level]);
                break;
            case SkillData.eAbility.IgnorePieceTouchByLayer:
                parseIgnorePieceTouchByLayer(uiSkill, skillDef.m_skillData.m_levelParamArray[level]);
                break;
            case SkillData.eAbility.ModifySkillChargeRatio:
                parseModifySkillChargeRatio(uiSkill, skillDef.m_skillData.m_levelParamArray[level]);
                break;
            // Here an ability without a case leaves the panels as the prefab has them, while the
            // static set_skill_info falls back to parseChargeOnly.
            default:
                break;
            }
        }
    }

    /// <summary>
    /// 経験値とレベルのパラメーター
    /// </summary>
    private void set_level_param_disp()
    {
        // 経験値/レベル
        this._expLevel.text = string.Format("{0}/{1}", _chara_data.lv, _chara_data.max_level);

        // 経験値ゲージ
        this._expGauge.value = _chara_data.exp == _chara_data.need_exp ? 1.0f : Mathf.Clamp((float)_chara_data.exp / (float)_chara_data.need_exp, 0.0f, 0.99f);
        // The gauge is a ratio, exp / need_exp, clamped to 0..0.99 unless the two are equal; for
        // example 30 of 120 gives 0.25, shown as "25%". The skill-up button in
        // set_skill_param_disp is shown only when the player has at least one ticket and the skill
        // is below max level, and the charge count there uses skill.lv.
        this.setLevelBarPercent(this._chara_data.lv);
    }

    /// <summary>
    /// スキルに関するパラメーター
    /// </summary>
    private void set_skill_param_disp()
    {
        // スキルレベル
        this._skillLevel.text = string.Format("{0}/{1}", this._chara_data.skill.lv, this._chara_data.skill.max_lv);

        // スキルゲージ
        set_skill_progress_bar(this._chara_data.skill.exp, this._chara_data.skill.need_exp, this._chara_data.skill.lv, this._chara_data.skill.max_lv);

        // スキルアップボタン
        this._skillUpButton.gameObject.SetActive(TelrorexComm.skillUpTicket > 0 && this._chara_data.skill.lv < this._chara_data.skill.max_lv);

        // スキルチャージの必要数値
        set_skill_charge_num(this._chara_base.skill_id, this._chara_data.skill.lv);
    }

    /// <summary>
    /// ボタンを使用可能に
    /// </summary>
    private void enable_buttons()
    {
        // Recomputes the story flag each time this runs, for example after the record is looked up
        // again.
        this._is_story_enabled = this._chara_data.review_stage == 1;

        // The story button is always enabled so it can be clicked; a story that has not been
        // reviewed is only drawn gray, and the click shows the locked message.
        this._storyButton.isEnabled = true;
        if (!this._is_story_enabled)
        {
            // Grays every UIButton on the story button object, since it may carry more than one.
            var btns = this._storyButton.GetComponents<UIButton>();
            foreach(var btn in btns)
            {
                btn.defaultColor = Color.gray;
                btn.hover = Color.gray;
                btn.pressed = Color.gray;
            }
        }
        // The badge shows only when new_story_flg is 1.
        this._storyBadgeObj.SetActive(this._chara_data.new_story_flg == 1);
        // The owner can't be chosen again, so the button is off for the current owner.
        this._titleRoleButton.isEnabled = !this._isTitleRole;
    }

    /// <summary>
    /// Owner tutorial: two rounds of dialogue, pointing the arrow at the owner button and then at
    /// the story button, then records the CHARACTER_MAIN flag.
    /// </summary>
    private IEnumerator tutorial_title_role()
    {
        // チュートリアル初期化
        yield return StartCoroutine(this.initialize_tutorial());

        // チュートリアル、メインキャラ先
        UiDialogHandle dialog_handle = null;
        // The dialogue plays a list of message keys in the given order.
        dialog_handle = UiDialogFactory.OpenTutorialHooBalloon(
            DialogTutorialHooBalloon.ePosition.Middle, false, false, new string[] {
                "TUTORIAL_HOME_CHARALIST_2_1",
                "TUTORIAL_HOME_CHARALIST_2_2",
                "TUTORIAL_HOME_CHARALIST_2_3",
                "TUTORIAL_HOME_CHARALIST_2_4"
            });
        // ここから矢印
        yield return StartCoroutine(DialogTutorialHooBalloon.Lock(dialog_handle, "TUTORIAL_HOME_CHARALIST_2_4"));
        // Lock waits until the dialogue reaches the given key and holds it there; the arrow is
        // placed while it is held, and Unlock then lets the dialogue go on.
        this.show_arrow(this._titleRoleButton.transform.position, 145.0f);
        DialogTutorialHooBalloon.Unlock(dialog_handle);
        yield return StartCoroutine(dialog_handle.WaitForResponse());

        // チュートリアル、ストーリー
        this.hide_arrow();
        dialog_handle = UiDialogFactory.OpenTutorialHooBalloon(
            DialogTutorialHooBalloon.ePosition.Low, false, false, new string[] {
                "TUTORIAL_HOME_CHARALIST_3_1",
                "TUTORIAL_HOME_CHARALIST_3_2",
                "TUTORIAL_HOME_CHARALIST_3_3"
            });
        // The arrow turns on at page 3_2 and off again at 3_3 by holding the dialogue twice.
        yield return StartCoroutine(DialogTutorialHooBalloon.Lock(dialog_handle, "TUTORIAL_HOME_CHARALIST_3_2"));
        this.show_arrow(this._storyButton.transform.position, -35.0f);
        DialogTutorialHooBalloon.Unlock(dialog_handle);
        yield return StartCoroutine(DialogTutorialHooBalloon.Lock(dialog_handle, "TUTORIAL_HOME_CHARALIST_3_3"));
        this.hide_arrow();
        DialogTutorialHooBalloon.Unlock(dialog_handle);
        yield return StartCoroutine(dialog_handle.WaitForResponse());

        // チュートリアル終了
        this.finalize_tutorial(GameDef.eTUTORIAL_FLAG_TYPE.CHARACTER_MAIN);
    }

    /// <summary>
    /// Non-owner tutorial: waits half a second, points at the owner button during the dialogue,
    /// then records the CHARACTER_SUB flag.
    /// </summary>
    private IEnumerator tutorial_not_title_role()
    {
        // チュートリアル初期化
        yield return StartCoroutine(this.initialize_tutorial());
        // A further half-second wait after initialize_tutorial's own half second, so about one
        // second passes before the arrow appears.
        yield return new WaitForSeconds(0.5f);

        // 矢印移動
        this.show_arrow(this._titleRoleButton.transform.position, 145.0f);

        // セリフ(フクロウ
        yield return this.start_hoo_balloon(DialogTutorialHooBalloon.ePosition.Middle, false,
            "TUTORIAL_HOME_CHARALIST_4_1",
            "TUTORIAL_HOME_CHARALIST_4_2",
            "TUTORIAL_HOME_CHARALIST_4_3",
            "TUTORIAL_HOME_CHARALIST_4_4");
        // The arrow goes away before the closing line is shown.
        this.hide_arrow();

        // セリフ(フクロウ)
        yield return this.start_hoo_balloon(DialogTutorialHooBalloon.ePosition.Middle, false,
            "TUTORIAL_HOME_CHARALIST_4_5");

        // チュートリアル終了
        this.finalize_tutorial(GameDef.eTUTORIAL_FLAG_TYPE.CHARACTER_SUB);
    }

    /// <summary>
    /// Level-cap tutorial: walks the player to the unlock button and then to the Yes button of the
    /// item-use dialog; unlock_level carries the flow on from there.
    /// </summary>
    private IEnumerator tutorial_level_cap()
    {
        // チュートリアル初期化
        yield return StartCoroutine(this.initialize_tutorial());
        yield return new WaitForSeconds(0.5f);

        // セリフ(フクロウ
        yield return this.start_hoo_balloon(DialogTutorialHooBalloon.ePosition.Low, false,
            "TUTORIAL_HOME_CHARALIST_5_1");

        // 矢印表示
        this.show_arrow(this._expLock.transform.position, 145.0f);

        // セリフ(フクロウ
        yield return this.start_hoo_balloon(DialogTutorialHooBalloon.ePosition.Low, false,
            "TUTORIAL_HOME_CHARALIST_6_1",
            "TUTORIAL_HOME_CHARALIST_6_2",
            "TUTORIAL_HOME_CHARALIST_6_3",
            "TUTORIAL_HOME_CHARALIST_6_4",
            "TUTORIAL_HOME_CHARALIST_6_5");
        // The unlock button is turned on by hand, because UiStart disabled every button for the
        // tutorial.
        var btn = this._expLock.GetComponentInChildren<UIButton>();
        if(btn != null)
        {
            btn.isEnabled = true;
        }

        // ダイアログの判定
        GameObject dialog = null;
        // Checks the scene every frame, by object name, for the item-use dialog that
        // OnPushLockButton opens.
        while(dialog == null)
        {
            yield return null;
            dialog = GameObject.Find("Dialog_Itemuse(Clone)");
        }

        // 満を持って矢印の設定
        this.hide_arrow();
        var dialog_prize = dialog.GetComponent<DialogPrize>();
        // The No button is disabled so the tutorial can only go on with Yes.
        dialog_prize.buttonNo.isEnabled = false;
        // Uses show_arrow's default 35-degree rotation.
        this.show_arrow(dialog_prize.buttonYes.transform.position);

        // ダイアログが消えるまで判定
        while(dialog != null)
        {
            // Unity's overloaded equality makes the reference compare equal to null once the
            // dialog object is destroyed, which ends the wait.
            yield return null;
        }

        // 矢印を消す
        this.hide_arrow();
    }

    /// <summary>
    /// Closing dialogue after a successful tutorial unlock; it fades (true) unlike the other
    /// balloons.
    /// </summary>
    private IEnumerator tutorial_level_cap_after()
    {
        // セリフ(フクロウ
        yield return this.start_hoo_balloon(DialogTutorialHooBalloon.ePosition.Low, true,
            "TUTORIAL_HOME_CHARALIST_6_6",
            "TUTORIAL_HOME_CHARALIST_6_7");

        // チュートリアル終了
        this.finalize_tutorial(GameDef.eTUTORIAL_FLAG_TYPE.INVALID);
    }

    /// <summary>
    /// チュートリアルセットアップ
    /// </summary>
    private IEnumerator initialize_tutorial()
    {
        // ボタン使えないように、半透明も
        HomeStatus.SetButtonEnable(false, true);
        // Home-level buttons are disabled and drawn translucent, then a short pause follows before
        // the tutorial begins.
        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// チュートリアルセットアップ
    /// </summary>
    private void finalize_tutorial(GameDef.eTUTORIAL_FLAG_TYPE in_tutorialFlag)
    {
        // ボタン解放
        Util.SetEnableButtons(gameObject, true, false);
        // Turns the window's buttons back on and sets up the story and owner states from the
        // current record.
        this.enable_buttons();

        // Turns the home buttons back on after the window's own buttons.
        HomeStatus.SetButtonEnable(true, false);

        // チュートリアルフラグ
        if(in_tutorialFlag != GameDef.eTUTORIAL_FLAG_TYPE.INVALID)
        {
            // INVALID means the flag was already sent elsewhere, as unlock_level does for
            // LEVEL_CAP, so no second request is made.
            TelrorexComm.SendTutorialFlag(in_tutorialFlag, false);
        }
    }

    /// <summary>
    /// フクロウダイアログ
    /// </summary>
    private Coroutine start_hoo_balloon(DialogTutorialHooBalloon.ePosition in_position, bool in_isFade, params string[] in_keyArray)
    {
        // Returns the started Coroutine so callers can yield on it and wait until the balloon is
        // closed.
        return StartCoroutine(UiDialogFactory.OpenTutorialHooBalloon(in_position, in_isFade, false, in_keyArray).WaitForResponse());
    }

    /// <summary>
    /// チュートリアル矢印表示
    /// </summary>
    private void show_arrow(Vector3 in_position, float in_degree = 35.0f)
    {
        this._arrowObj.SetActive(true);
        this._arrowObj.transform.position = in_position;
        // The arrow is rotated about the Z axis only; callers pass 145 or -35 degrees to point it
        // from different sides.
        this._arrowObj.transform.rotation = Quaternion.Euler(0.0f, 0.0f, in_degree);
    }

    /// <summary>
    /// チュートリアル矢印非表示
    /// </summary>
    private void hide_arrow()
    {
        // Only hides the arrow; show_arrow brings the same object back.
        this._arrowObj.SetActive(false);
    }

    /// <summary>
    /// スキル項目
    /// </summary>
    /// <param name="ui_skill">Skill Prefab</param>
    /// <param name="in_skill_id">Skill ID</param>
    /// <param name="in_skill_level">Skill Level</param>
    public static void set_skill_info(UISkillDescription ui_skill, int in_skill_id, int in_skill_level)
    {
        // Fills one skill description object for another screen; a null target is ignored.
        if( ui_skill == null )
        {
            return;
        }

        // スキル情報
        SkillDefinition skillDef = CommonContainer.LoadSkillDefinition(in_skill_id);
        // The ability is picked the same way as in the instance set_skill_info: the first flag
        // set, with AppleBomb as the default.
        SkillData.eAbility type = SkillData.eAbility.AppleBomb;

        foreach (SkillData.eAbility k in System.Enum.GetValues(typeof(SkillData.eAbility)))
        {
            if (skillDef.m_skillData.m_ability[k])
            {
                type = k;
                break;
            }
        }

        // スキルレベル
        int level = in_skill_level;
        // Unlike set_skill_charge_num, this level is a 0-based index into the level array; an
        // out-of-range value returns and leaves the panels as they were.
        if(level < 0 || level >= skillDef.m_skillData.m_levelParamArray.Length)
        {
            return;
        }

        // ステータスを表示状態
        if(ui_skill.panels.Length > 0)
            foreach (var panel in ui_skill.panels)
            {
                // All panels are shown again first, because the parse helpers only hide panels and
                // a reused object may still have some hidden from an earlier call.
                panel.gameObject.SetActive(true);
            }

        // アビリティ表示
        switch (type)
        {
        case SkillData.eAbility.AppleBomb:
            parseAppleBombData(ui_skill, skillDef.m_skillData.m_levelParamArray[level]);
            break;
        case SkillData.eAbility.MicroPiece:
            parseMicroPiece(ui_skill, skillDef.m_skillData.m_levelParamArray[level]);
            break;
        case SkillData.eAbility.ReducePieceKind:
            parseReducePieceKind(ui_skill, skillDef.m_skillData.m_levelParamArray[level]);
            break;
        case SkillData.eAbility.AddSpecialPiece:
            parseAddSpecialPiece(ui_skill, skillDef.m_skillData.m_levelParamArray[level]);
            break;
        case SkillData.eAbility.EraseRandomPiece:
            parseEraseRandomPiece(ui_skill, skillDef.m_skillData.m_levelParamArray[level]);
            break;
        case SkillData.eAbility.AutoBomb:
            parseAutoBomb(ui_skill, skillDef.m_skillData.m_levelParamArray[level]);
            break;
        case SkillData.eAbility.ChangeLargeLarge:
            parseChangeLargeLarge(ui_skill, skillDef.m_skillData.m_levelParamArray[level]);
            break;
        case SkillData.eAbility.Absorption:
            parseAbsorptionParam(ui_skill, skillDef.m_skillData.m_levelParamArray[level]);
            break;
        case SkillData.eAbility.ErasePeriphery:
            parseErasePeriphery(ui_skill, skillDef.m_skillData.m_levelParamArray[level]);
            break;
        case SkillData.eAbility.EraseSweep:
            parseSweep(ui_skill, skillDef.m_skillData.m_levelParamArray[level]);
            break;
        case SkillData.eAbility.EraseRadially:
            parseEraseRadially(ui_skill, skillDef.m_skillData.m_levelParamArray[level]);
            break;
        case SkillData.eAbility.JumpOutKompeito:
            parseJumpOutKompeito(ui_skill, skillDef.m_skillData.m_levelParamArray[level]);
            break;
        case SkillData.eAbility.EraseSweepByObject:
            parseEraseSweepByObject(ui_skill, skillDef.m_skillData.m_levelParamArray[level], in_skill_id);
            break;
        case SkillData.eAbility.SticksAny:
            parseStickAny(ui_skill, skillDef.m_skillData.m_levelParamArray[level]);
            break;
        case SkillData.eAbility.Slip:
            parseSlip(ui_skill, skillDef.m_skillData.m_levelParamArray[level]);
            break;
        case SkillData.eAbility.AddHugePiece:
            parseAddHugePiece(ui_skill, skillDef.m_skillData.m_levelParamArray[level]);
            break;
        case SkillData.eAbility.AddGameTimer:
            parseAddGameTimer(ui_skill, skillDef.m_skillData.m_levelParamArray[level]);
            break;
        case SkillData.eAbility.EraseArea:
            parseEraseArea(ui_skill, skillDef.m_skillData.m_levelParamArray[level]);
            break;
        case SkillData.eAbility.EraseBySmoke:
            parseEraseBySmoke(ui_skill, skillDef.m_skillData.m_levelParamArray[level]);
            break;
        case SkillData.eAbility.EraseSweepByEffect:
            parseEraseSweepByEffect(ui_skill, skillDef.m_skillData.m_levelParamArray[level]);
            break;
        case SkillData.eAbility.MagnetByEffect:
            parseMagnetByEffect(ui_skill, skillDef.m_skillData.m_levelParamArray[level]);
            break;
        case SkillData.eAbility.ChangeFlowSpeed:
            parseChangeFlowSpeed(ui_skill, skillDef.m_skillData.m_levelParamArray[level]);
            break;
        case SkillData.eAbility.EraseByTouch:
            parseEraseByTouch(ui_skill, skillDef.m_skillData.m_levelParamArray[level]);
            break;
        case SkillData.eAbility.EraseAreaPersistently:
            parseEraseAreaPersistently(ui_skill, skillDef.m_skillData.m_levelParamArray[level]);
            break;
        case SkillData.eAbility.EraseMajorPiece:
            parseEraseMajorPiece(ui_skill, skillDef.m_skillData.m_levelParamArray[level]);
            break;
        case SkillData.eAbility.IgnorePieceTouchByLayer:
            parseIgnorePieceTouchByLayer(ui_skill, skillDef.m_skillData.m_levelParamArray[level]);
            break;
        case SkillData.eAbility.ModifySkillChargeRatio:
            parseModifySkillChargeRatio(ui_skill, skillDef.m_skillData.m_levelParamArray[level]);
            break;
        default:
            // Any ability without its own helper falls back to showing just the charge count.
            parseChargeOnly(ui_skill, skillDef.m_skillData.m_levelParamArray[level]);
            break;
        }
    }

    #endregion

    /// <summary>　
    /// キャラのボタンを選んでいる時に確認する
    /// </summary>
    public enum charaInfoType
    {
        /// <summary>
        /// normal is the character list screen with tutorials and action buttons; gacha shows the
        /// character with all action buttons hidden.
        /// </summary>
        normal,     //通常画面のキャラ
        gacha       //ガチャのキャラ
    }
}
}
