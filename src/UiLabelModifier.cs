/*
 * Adds per-language offsets to a UILabel's spacing, font size and local position, once, while the
 * game is playing. Awake maps each Parameter to the language name string for its enum value, and
 * Modify looks up the current Localization.language in that map.
 */
using System.Collections.Generic;
using Framework;

[UnityEngine.RequireComponent(typeof(UILabel))]
[UnityEngine.ExecuteInEditMode]
public class UiLabelModifier : UnityEngine.MonoBehaviour
{
    [System.Serializable]
    public class Parameter
    {
        public Language language;
        public float    posX;
        public float    posY;
        public int      fontSize;
        public int      spacingX;
        public int      spacingY;
    }

    public enum Language
    {
        JAPANESE                = 0,
        ENGLISH                 = 1,
        SIMPLIFIED_CHINESE      = 2,
        TRADITIONAL_CHINESE     = 3,
        THAI                    = 4,
    }

	private Dictionary<string, Parameter>
		paramMap = new Dictionary<string, Parameter>();

    private UILabel     label = null;
    private UnityEngine.Transform   cachedTransform = null;
    private bool        hasStarted = false;
    private bool        hasModifed = false;
    
	public Parameter[]  parameters = null;

	void Awake()
	{
        this.label = this.GetComponent<UILabel>();
        this.cachedTransform = this.transform;

        paramMap.Clear();

		for(int count = parameters.Length, i = 0; i < count; ++i)
		{
			string languageKey = LocalizationManager.language_names[(int)parameters[i].language];

			// When two entries share a language, the first one wins.
			if(!paramMap.ContainsKey(languageKey))
			{
				paramMap.Add(languageKey, parameters[i]);
			}
		}
	}
	
	void OnEnable()
	{
		// The first enable comes before Start, so Start performs the first Modify.
		if(hasStarted)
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
		// The values are added, not set, so the flag keeps a re-enable from stacking them; in edit
		// mode nothing changes, so the label keeps its authored values.
		if(hasModifed || !UnityEngine.Application.isPlaying)
			return;

		hasModifed = true;

        string language = Localization.language;
        Parameter p;

		if(paramMap.TryGetValue(language, out p))
		{
            label.spacingX += p.spacingX;
            label.spacingY += p.spacingY;
			label.fontSize += p.fontSize;

            UnityEngine.Vector3 vec = cachedTransform.localPosition;
            cachedTransform.localPosition = new UnityEngine.Vector3(vec.x + p.posX, vec.y + p.posY, vec.z);
		}
	}
}
