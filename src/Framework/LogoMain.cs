/*
 * Plays a logo sequence with TinyMode steps that Update advances by Time.deltaTime. When logos
 * exist, Start fades to white, creates a background on the Overlay panel and begins seq_logo;
 * otherwise it fades to black and goes straight to seq_next_scene. Each logo is created and faded
 * in, held for m_displayTime or until a click, then faded to white while more logos remain or to
 * black after the last. It is destroyed, and after m_spaceTime the next logo starts.
 * seq_next_scene sets IsDone and stops the sequence; change_scene is a virtual method that picks
 * between the intro scene and the title.
 */
using UnityEngine;
using Framework;
using Framework.Extension;
using Debug = Framework.Debug;
using SCENE_TYPE = Framework.SceneManager.Type;
using LOGIN_MENU = LoginContext.LoginMenu;

namespace Framework
{
public class LogoMain : MonoBehaviour
{
	/// <summary>
	/// A シーンで一回以上ロゴが表示されたかどうか
	/// </summary>
	public static bool hasShown = false;

    public GameObject[] m_logoPrefabs;          // ロゴプレハブ
    public GameObject m_bgPrefab;               // 背景
    public float m_fadeTime;                    // フェード時間
	public float m_displayTime;					// 表示時間
	public float m_spaceTime;					// 空白時間

	public SceneManager.Scene m_nextScene;		// シーン切り替え情報

	// アニメーション用
	TinyMode m_updateMode = new TinyMode();

    bool isDone = false;
    // DONE
    public bool IsDone { get { return isDone; } }
    // 表示中のロゴ番号
    int m_logoPrefabIdx = 0;

    // ロゴ
    GameObject m_logo = null;
    // 背景
    GameObject m_bg = null;
    // アニメーション用タイマー
    float m_elapsedTime = 0.0f;

    /// <summary>
    /// White with zero alpha is the fade-in target, so each new logo is revealed by fading the
    /// white cover away.
    /// </summary>
    Color m_whiteAlphaZero = new Color(1f, 1f, 1f, 0f);

    // Use this for initialization
    void Start()
    {
		if( m_logoPrefabs.Length > 0 )
		{
			Fade.SetColor(Color.white);

	        // 背景生成
	        m_bg = SingletonBase<UiManager>.Instance.Instantiate(m_bgPrefab, UiManager.TAG_DEFAULT, UiManager.ePanel.Overlay);
	        UISprite sprite = m_bg.GetComponentInChildren<UISprite>();
	        if (sprite != null)
	        {
	            UIPanel panel = SingletonBase<UiManager>.Instance.GetPanel(UiManager.ePanel.Overlay);
	            // The background sprite is anchored to the Overlay panel with zero offsets so it
	            // follows the panel's bounds.
	            sprite.SetAnchor(panel.gameObject, 0, 0, 0, 0);
	        }

	        // 処理開始！
	        m_updateMode.Req(seq_logo);
		}
		else
		{
	        Fade.SetColor(Color.black);
	        m_updateMode.Req(seq_next_scene);
		}
    }

    // Update is called once per frame
    void Update()
    {
		this.m_updateMode.Exec(Time.deltaTime);
    }

	void OnDestroy()
    {
        if (m_logo != null) {
            // Logo and background are destroyed with this object so nothing it created stays on
            // the overlay.
            m_logo.CallDestroy();
            m_logo = null;
        }

        if (m_bg != null) {
            m_bg.CallDestroy();
            m_bg = null;
        }
    }

    bool is_touch()
    {
        return Input.GetKeyDown(KeyCode.Mouse0);
    }

    bool fade_wait(float in_elapsedTime)
    {
        // Returns true while Fade is still running; it is passed with Req as the wait before the
        // next step.
        return !Fade.IsDone;
    }

    void seq_logo()
    {
        // The step returns at once until StaticManager.ResolutionChanged is true and is tried
        // again each frame.
        if (!StaticManager.ResolutionChanged) return;

        // ロゴ表示
        if (m_logoPrefabIdx < m_logoPrefabs.Length)
        {
            m_logo = SingletonBase<UiManager>.Instance.Instantiate(m_logoPrefabs[m_logoPrefabIdx], UiManager.TAG_DEFAULT, UiManager.ePanel.Overlay);

            // The index moves on before the display phase, so there idx < Length means another
            // logo follows. With two logos, the first gives 1 < 2 and a white fade, and the second
            // gives 2 and a black fade to the next scene.
            m_logoPrefabIdx++; // ロゴ１つ増

			Fade.Start(m_whiteAlphaZero, m_fadeTime); // フェードイン
            m_elapsedTime = 0.0f; // アニメーションスタート

			this.m_updateMode.Req(seq_logo_phase2, fade_wait);
        }
        else
        {
        	this.m_updateMode.ReqExec(seq_next_scene);
        }
    }

    void seq_logo_phase2()
    {
        // m_elapsedTime, zeroed when the logo was created, grows only while this step runs.
        m_elapsedTime += Time.deltaTime;

        if (m_elapsedTime >= m_displayTime || is_touch())
        {
            if (m_logoPrefabIdx < m_logoPrefabs.Length)
            {
                Fade.Start(Color.white, m_fadeTime); // 真っ白なフェードアウト
                this.m_updateMode.Req(seq_logo_phase3, fade_wait);
            }
            else
            {
                Fade.Start(Color.black, m_fadeTime); // 真っ黒なフェードアウト
                this.m_updateMode.Req(seq_next_scene, fade_wait);
            }
        }
    }

    void seq_logo_phase3()
    {
        // ロゴ削除
        m_logo.CallDestroy();
        m_logo = null;

        // The logo is gone and the screen is white; after m_spaceTime seq_logo shows the next logo
        // or ends.
        this.m_updateMode.Req(seq_logo, m_spaceTime);
    }

    void seq_next_scene()
    {
        isDone = true;
		// Clearing the step stops the sequence; IsDone is what other code reads to move on.
		this.m_updateMode.Req(null);
    }

	protected virtual void change_scene()
	{
		// A nonzero showIntroMovie goes to m_nextScene; zero resets the login state and changes to
		// the title instead.
		if ( SaveContext.showIntroMovie != 0 ) {
			SceneManager.ChangeScene( m_nextScene.name, m_nextScene.type, m_nextScene.stack );
		} else {
			Telrorex.LoginManager.ResetLogin();
			Telrorex.HomeManager.ChangeTitle();
		}
	}
}
}
