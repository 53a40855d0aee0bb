/*
 * Sets a UISprite's sprite name from the current localization language. Init turns each
 * parameter's enum into a language name by its index in LocalizationManager.language_names,
 * keeping the first entry for each name. Modify looks up Localization.language and leaves the
 * sprite unchanged when no entry matches. It runs on Start and again on each later enable.
 */
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class UiSpriteLocalization : MonoBehaviour
{
	public enum Language
	{
		JAPANESE,
		ENGLISH,
		SIMPLIFIED_CHINESE,
		TRADITIONAL_CHINESE,
		THAI,
	}

	[System.Serializable]
	public class Parameter
	{
		public Language language;
		public string spriteName;
	}

	public Parameter[] parameters;

	protected UISprite sprite;

	protected bool hasStarted;
	protected bool hasModifed;

	private System.Collections.Generic.Dictionary<string, Parameter> paramMap = new System.Collections.Generic.Dictionary<string, Parameter>();

	void Awake()
	{
		Init();
	}

	protected virtual void Init()
	{
		sprite = GetComponent<UISprite>();

		this.paramMap.Clear();
		for (int i = 0, imax = this.parameters.Length; i < imax; ++i) {
			string language = Framework.LocalizationManager.language_names[(int)this.parameters[i].language];
			if (!this.paramMap.ContainsKey(language)) {
				this.paramMap.Add(language, this.parameters[i]);
			}
		}
	}

	void OnEnable()
	{
		if (hasStarted)
		{
			Modify();
		}
	}

	void Start()
	{
		hasStarted = true;
		Modify();
	}

	public virtual void Modify()
	{
		hasModifed = true;
		var language = Localization.language;
		Parameter param;
		if (this.paramMap.TryGetValue(language, out param)) {
			sprite.spriteName = param.spriteName.Trim();
		}
	}
}
