/*
 * Drives a curtain Animator, plus a UiCurtain overlay when one was created, by setting one trigger
 * and resetting the other two on both; the static members forward to the singleton instance.
 * Closing an open curtain fades the score, match and combo widgets under the Middle panel to zero
 * alpha and records each one's earlier alpha in m_invisibleRectList. Either open call puts those
 * alphas back and empties the list. m_isOpen follows the last open or close call and decides
 * whether close does any fading.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Telrorex
{
  public class PuzzleCurtain : Framework.SingletonBase<PuzzleCurtain>
  {
    public Animator m_animator;
    private bool m_isOpen = false;

    /// <summary>
    /// Reports the last requested state, not whether the animation has finished; isOpenAll answers
    /// that.
    /// </summary>
    public static bool isOpen { get { return Instance.m_isOpen; } }
    
    private UiCurtain m_uiCurtain = null;
    
    /// <summary>
    /// A struct pairing a faded UIRect with the alpha it had when close ran, so open can restore
    /// that exact value.
    /// </summary>
    private struct rect_data_t
    {
      public UIRect m_rect;
      public float m_alpha;    // 現在のアルファ。
    }
    
    /// <summary>
    /// Filled only by close and emptied only by open or open_imm, so each recorded widget is
    /// restored at most once.
    /// </summary>
    private List<rect_data_t> m_invisibleRectList = new List<rect_data_t>();
    
    /// <summary>
    /// The overlay is created only when a PuzzleContainer exists; otherwise m_uiCurtain stays null
    /// and every overlay step below is skipped.
    /// </summary>
    void Start(){
      if ( PuzzleContainer.Instance != null ) {
        GameObject uiCurtainObj = PuzzleContainer.Create(PuzzleContainer.ePrefab.UiCurtain, Framework.UiManager.ePanel.Middle);
        m_uiCurtain = uiCurtainObj.GetComponent<UiCurtain> ();
      }
    }

    void Update()
    {
    }
    
    public static void SetTitleLabel( string in_str ){
      Instance.set_title_label( in_str );
    }

    public static void Open()
    {
      Instance.open();
    }
    
    public static void OpenImm()
    {
      Instance.open_imm();
    }

    public static void Close()
    {
      Instance.close();
    }
    
    public static void SetFever( bool in_onoff )
    {
      Instance.set_fever( in_onoff );
    }

    public static void HideStoryBoard(){
      Instance.m_uiCurtain.m_storyBoardObj.SetActive (false);
    }

    public static void Show()
    {
      Instance.set_active(true);
    }

    public static void Hide()
    {
      Instance.set_active(false);
    }
    
    public static bool isOpenAll
    {
      get {return Instance.is_open_all;}
    }

    //--------------------
    
    bool is_open_all
    {
      // True only once layer 0 is actually in the state named "open_lp"; while the animator is
      // still moving toward it, this stays false.
      get { return check_current_animator( "open_lp" ); }
    }
    
    void set_title_label( string in_str ){
      if (m_uiCurtain != null) {
        m_uiCurtain.m_storyTitleLabel.text = in_str;
          }
        }

    /// <summary>
    /// Resetting the other two triggers first keeps a trigger left pending by an earlier call from
    /// firing after this one and undoing the open.
    /// </summary>
    void open()
    {
      // 全クリアする
      m_animator.ResetTrigger( "close" );
      m_animator.ResetTrigger( "openImm" );
      m_animator.SetTrigger( "open" );

      if( m_uiCurtain != null )
      {
        m_uiCurtain.ResetTrigger("out");
        m_uiCurtain.ResetTrigger("openImm");
        m_uiCurtain.SetTrigger("in");
      }
      
      // alpha_data is a copy of the struct, but its m_rect points at the live UIRect, so setting
      // alpha here changes the widget itself.
      if( m_invisibleRectList.Count > 0 ) {
        m_invisibleRectList.ForEach( ( rect_data_t alpha_data ) => {
          alpha_data.m_rect.alpha = alpha_data.m_alpha;
        } );
        m_invisibleRectList.Clear();
      }

      m_isOpen = true;
    }

    /// <summary>
    /// Same as open except it fires "openImm" on both animators and resets "open" and "in" instead.
    /// </summary>
    void open_imm()
    {
      // 全クリアする
      m_animator.ResetTrigger( "close" );
      m_animator.ResetTrigger( "open" );
      m_animator.SetTrigger( "openImm" );

      if( m_uiCurtain != null )
      {
        m_uiCurtain.ResetTrigger("out");
        m_uiCurtain.ResetTrigger("in");
        m_uiCurtain.SetTrigger("openImm");
      }

      if( m_invisibleRectList.Count > 0 ) {
        m_invisibleRectList.ForEach( ( rect_data_t alpha_data ) => {
          alpha_data.m_rect.alpha = alpha_data.m_alpha;
        } );
        m_invisibleRectList.Clear();
      }
      m_isOpen = true;
    }
    
    /// <summary>
    /// Fires "close" on the curtain and "out" on the overlay, after resetting the open triggers so
    /// they cannot fire late.
    /// </summary>
    void close()
    {
      // 全クリアする
      m_animator.ResetTrigger( "open" );
      m_animator.ResetTrigger( "openImm" );
      m_animator.SetTrigger( "close" );

      if( m_uiCurtain != null )
      {
        m_uiCurtain.ResetTrigger("in");
        m_uiCurtain.ResetTrigger("openImm");
        m_uiCurtain.SetTrigger("out");
      }
      
      // Fading runs only on a transition from open, so the list cannot collect entries twice
      // without an open in between.
      if( m_isOpen == true ) {
        Transform panelTr = Framework.SingletonBase<Framework.UiManager>.Instance.GetPanel( Framework.UiManager.ePanel.Middle ).transform;
        List<GameObject> gameObjList = new List<GameObject>();
        
        Array.ForEach( panelTr.GetComponentsInChildren<PieceScore>(), ( PieceScore script ) => {
          gameObjList.Add( script.gameObject );
        } );
        
        Array.ForEach( panelTr.GetComponentsInChildren<UiMatchDisplay>(), ( UiMatchDisplay script ) => {
          gameObjList.Add( script.gameObject );
        } );
        
        Array.ForEach( panelTr.GetComponentsInChildren<UiCombo>(), ( UiCombo script ) => {
          gameObjList.Add( script.gameObject );
        } );
        
        foreach( GameObject gameObj in gameObjList ){
          // A widget that is visited twice, through nested owners, is recorded only once, because
          // its alpha is already 0 on the second visit. For example, a rect at 0.8 is stored as
          // 0.8 and set to 0, then set back to 0.8 by open. Rects already at 0 are not recorded
          // and stay at 0.
          foreach( UIRect rect in gameObj.GetComponentsInChildren<UIRect>() ){
            // 現在のアルファで0より大きければ
            if( rect.alpha > 0f ) {
              // 戻す時に現在のアルファにもどす
              m_invisibleRectList.Add( new rect_data_t(){ m_rect = rect, m_alpha = rect.alpha } );
              // 見えないように透明にする
              rect.alpha = 0f;
            }
          }
        }
      }
      m_isOpen = false;
    }

    /// <summary>
    /// Sets the "fever" bool on the curtain and, when present, on the overlay, so both play their
    /// fever variants together.
    /// </summary>
    void set_fever( bool in_onoff )
    {
      m_animator.SetBool( "fever", in_onoff );

      if( m_uiCurtain != null )
      {
        m_uiCurtain.SetBool("fever", in_onoff);
      }
    }

    /// <summary>
    /// Shows or hides the curtain object and the overlay together.
    /// </summary>
    void set_active( bool in_onoff )
    {
      gameObject.SetActive(in_onoff);

      if( m_uiCurtain != null )
      {
        m_uiCurtain.gameObject.SetActive(in_onoff);
      }
    }
    
    //===================
    bool check_current_animator( string in_animName )
    {
      // Reads only layer 0, so states on other layers never count.
      AnimatorStateInfo info = m_animator.GetCurrentAnimatorStateInfo( 0 );
      return info.IsName( in_animName );
    }
  }
}
