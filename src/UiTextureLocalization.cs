/*
 * Picks a UITexture's texture from the current localization language, keyed like
 * UiSpriteLocalization by language name, with the first entry for each name winning.
 */
using UnityEngine;

[RequireComponent(typeof(UITexture))]
public class UiTextureLocalization : MonoBehaviour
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
		public Language		language;
		public Texture		texture;
	}

	public Parameter[] parameters;

	private UITexture texture;

	private bool hasStarted;
	private bool hasModifed;

	private System.Collections.Generic.Dictionary<string, Parameter> paramMap = new System.Collections.Generic.Dictionary<string, Parameter>();

	void Awake()
	{
		texture = GetComponent<UITexture>();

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
    
	void Modify()
	{
		// hasModifed stays true once set, so the texture is chosen only on the first call, from
		// Start; later enables and language changes leave it as it is.
		if (hasModifed)
		{
			return;
		}
        
		hasModifed = true;
		var language = Localization.language;
		Parameter param;
		if (this.paramMap.TryGetValue(language, out param)) {
			// With no matching entry the existing texture is kept.
			texture.mainTexture = param.texture;
		}
	}
}
