/*
 * Cycles the game language through Constants.AvailableLanguages, showing the matching sprite from
 * Flags, so the two arrays must be in the same order. OnEnable finds the saved language's
 * position, and the next and previous buttons wrap around the list. Each change saves the
 * language, switches SmartLocalization to it, and then refreshes every enabled Translatable and
 * every CarItem and UpgradeItem found in the scene.
 */
using UnityEngine;

public class FlagSelector : MonoBehaviour {
    private static FlagSelector _instance;
    
    public SpriteRenderer CurrentFlag;
    
    public Sprite[] Flags;
    
    private string[] languages;
    private int index;
    
    public static FlagSelector instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<FlagSelector>();
            }
            
            return _instance;
        }
    }
    
    void Awake()
    {
        languages = Constants.AvailableLanguages;
    }
    
    /// <summary>
    /// Finds the position of the saved language by walking the list until it matches.
    /// </summary>
    void OnEnable()
    {
        index = 0;
        string currentLang = BellariaUtils.GetLanguageString();
        foreach(string language in languages) {
            if (language == currentLang) {break;}
            index++;
        }
        
        CurrentFlag.sprite = Flags[index];
    }
    
    /// <summary>
    /// Going past the last language wraps to index 0, and PreviousLanguage wraps from 0 to the
    /// last.
    /// </summary>
    public void NextLanguage() {
        index++;
        if (index >= languages.Length)
        {
            index = 0;
        }
        ChangeLanguage();
    }
    
    public void PreviousLanguage() {
        index--;
        if (index < 0)
        {
            index = languages.Length-1;
        }
        ChangeLanguage();
    }
    
    void ChangeLanguage() {
        BellariaUtils.SetLanguage(languages[index]);
        CurrentFlag.sprite = Flags[index];
        
        // The language manager is switched before the refresh below, so the objects pick up text
        // in the new language.
        SmartLocalization.LanguageManager.Instance.ChangeLanguage(languages[index]);

        Translatable[] translatables = FindObjectsOfType<Translatable>();
        foreach(Translatable translatable in translatables)
        {
            // Only enabled Translatable components are refreshed.
            if(translatable.enabled)
            {
                translatable.ChangeText(translatable.Key, false);
            }
        }

        CarItem[] vehicleItems = FindObjectsOfType<CarItem>();
        foreach(CarItem item in vehicleItems)
        {
            item.Retranslate();
        }
		
		UpgradeItem[] upgradeItems = FindObjectsOfType<UpgradeItem>();
        foreach(UpgradeItem item in upgradeItems)
        {
            item.Retranslate();
        }
    }
}
