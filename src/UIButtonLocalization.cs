/*
 * Localizes the sprite on Start and on each re-enable after that, then copies the chosen sprite
 * name into UIButton's normalSprite so the button keeps it as its normal state.
 */
using UnityEngine;

public class UIButtonLocalization : UiSpriteLocalization
{
	private UIButton m_button;
	
	void Awake ()
	{
		Init();
		m_button = GetComponent<UIButton>();
	}
	
	void Start ()
	{
		hasStarted = true;
		Modify();
	}
	
	void OnEnable()
	{
		if (hasStarted)
		{
			Modify();
		}
	}
	
	void Update ()
	{
	}

	public override void Modify()
	{
		base.Modify();
		if (m_button)
		{
			m_button.normalSprite = sprite.spriteName;	
		}
	}
}
