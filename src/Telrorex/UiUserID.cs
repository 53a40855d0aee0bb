using Framework;
using UnityEngine;


namespace Telrorex
{
/// <summary>
/// ユーザーIDの表示.
/// </summary>
public class UiUserID : MonoBehaviour
{
	public GameObject m_objRoot;
	public UILabel m_label;

	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Awake()
	{
		var inquiry_id = LoginManager.inquiryID;
		// A null or empty ID hides the whole root. This runs once in Awake, so later ID changes
		// are not shown.
		if (! string.IsNullOrEmpty(inquiry_id))
		{
			m_label.text = "ID: " + LoginManager.inquiryID;
			m_objRoot.SetActive(true);
		}
		else
		{
			m_label.text = string.Empty;
			m_objRoot.SetActive(false);
		}
    }

    /// <summary>
    /// Use this for initialization
    /// </summary>
    void Start()
	{

	}

	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update()
	{

	}

	void OnDestroy()
	{
	}
}

}
