/*
 * A button on a list row that passes clicks to whatever handlers are attached to onButtonClicked.
 * Text sets its caption.
 */
using UnityEngine;
using Framework;

namespace Telrorex
{
  public class HomeGachaListInformationButton : MonoBehaviour
  {
    [SerializeField]
    private UILabel _label;

    public delegate void OnClickListItem();
    public OnClickListItem onButtonClicked;

    // ----------------------------------------
    // Properties
    // ----------------------------------------
    public string Text { set { _label.text = value; } }

    // ----------------------------------------
    // MonoBehaviour
    // ----------------------------------------
    void Awake()
    {
  
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnDestroy()
    {
    }

    public void OnButtonClicked()
    {
      // With no handler attached, a click does nothing instead of throwing.
      if (onButtonClicked != null)
      {
        this.onButtonClicked();
      }
    }
  }
}
