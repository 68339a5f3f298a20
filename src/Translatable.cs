/*
 * Writes localized strings from the SmartLocalization LanguageManager into this object's TextMesh
 * or, when present, its UI Text. Init chooses the stored language once and switches the manager to
 * it. OnEnable fills the text from Key, and static helpers look up or apply strings for other
 * objects.
 */
using UnityEngine;

[RequireComponent(typeof(TextMesh))]
public class Translatable : MonoBehaviour 
{
	public	 string		Key									= string.Empty;
	public	 string		AdditionalText						{ get; set; }

	private	 TextMesh	translatedText;
	private UnityEngine.UI.Text translatedTextUI;

	/// <summary>
	/// Shared by all instances, so the language choice in Init runs at most once.
	/// </summary>
	private static bool			initialized								= false;

	public	static void Init()
	{
		if(!initialized)
		{
         initialized = true;
			// Switch to System Language If Supported
			SmartLocalization.SmartCultureInfo systemLanguage	= SmartLocalization.LanguageManager.Instance.GetSupportedSystemLanguage();
			if(systemLanguage != null)
		   {
		      // The system language is applied only while no language string is stored yet; an
		      // unsupported system language falls back to "en".
		      if (BellariaUtils.GetLanguageString()==string.Empty)
		      {
		         if(BellariaUtils.IsLanguageSupported(systemLanguage.languageCode))
		         {
		            BellariaUtils.SetLanguage(systemLanguage.languageCode);
		         }
		         else
		         {
			            BellariaUtils.SetLanguage("en");
		         }
		      }
		   }
		   // Without a supported system language English is taken, again only while none is stored.
		   else if (BellariaUtils.GetLanguageString()==string.Empty)
			   BellariaUtils.SetLanguage("en");
		}
		// Runs on every Init call, not only the first, so each call reapplies the stored language
		// to the manager.
		SmartLocalization.LanguageManager.Instance.ChangeLanguage(BellariaUtils.GetLanguageString());
	}

	public void DoInit()
	{
		Init ();
		// Init runs first so the text is read after the manager's language is set.
		OnEnable ();
	}

	void OnEnable()
	{
		// Setup Instance
      if(!string.IsNullOrEmpty(Key))
		{
			string result = SmartLocalization.LanguageManager.Instance.GetTextValue(Key);
			if(!string.IsNullOrEmpty(result))
			{
				// A UI Text takes priority over the TextMesh, and an empty result leaves the
				// current text untouched.
				if(gameObject.GetComponent<UnityEngine.UI.Text>() == null)
				{
					translatedText		= gameObject.GetComponent<TextMesh>();
					if(translatedText != null && Key != string.Empty)
						translatedText.text	= result;
				}else{
					translatedTextUI	= gameObject.GetComponent<UnityEngine.UI.Text>();
			   	if(translatedTextUI != null && Key != string.Empty)
						translatedTextUI.text = result;
				}
			}
		}
	}

	/// <summary>
	/// Writes into the UI Text when the TextMesh's object also has one, and otherwise into the
	/// TextMesh; a null textMesh or an empty result changes nothing.
	/// </summary>
	public static void SetTranslation(TextMesh textMesh, string key, bool upperCase = false)
	{
		string result = string.Empty;
		if (upperCase)
		   result = SmartLocalization.LanguageManager.Instance.GetTextValue(key).ToUpper();
		else
		   result = SmartLocalization.LanguageManager.Instance.GetTextValue(key);

		if(textMesh != null && textMesh.gameObject.GetComponent<UnityEngine.UI.Text>() == null)
		{
			if(!string.IsNullOrEmpty(result))
				textMesh.text	= result;
		}
		else if(textMesh != null && textMesh.gameObject.GetComponent<UnityEngine.UI.Text>() != null)
		{
			if(!string.IsNullOrEmpty(result))
				textMesh.gameObject.GetComponent<UnityEngine.UI.Text>().text = result;
		}
	}
	
	/// <summary>
	/// Only stores the key, so the shown text changes on the next OnEnable or DoInit. With
	/// upperCase set, the key itself is upper-cased, not the translated text.
	/// </summary>
	public static void SetTranslation(GameObject go, string key, bool upperCase = false)
	{
		if(go != null && go.GetComponent<Translatable>() != null)
		{
			if (upperCase)
				go.GetComponent<Translatable>().Key = key.ToUpper();
			else
				go.GetComponent<Translatable>().Key = key;
		}
	}

   public static string GetTranslation(string key, bool upperCase = false)
   {
      if (upperCase)
         return SmartLocalization.LanguageManager.Instance.GetTextValue(key).ToUpper();
      else
         return SmartLocalization.LanguageManager.Instance.GetTextValue(key);
   }

   /// <summary>
   /// Every occurrence of {parameter} is replaced, so "{parameter} km" with "5" gives "5 km".
   /// </summary>
   public static string GetTranslation(string key, string parameter, bool upperCase = false)
   {
      string result = string.Empty;
      if (upperCase)
         result = SmartLocalization.LanguageManager.Instance.GetTextValue(key).ToUpper();
      else
         result = SmartLocalization.LanguageManager.Instance.GetTextValue(key);

      return result.Replace("{parameter}", parameter);
   }

   /// <summary>
   /// Caches the TextMesh or UI Text on first use and writes the looked-up string unless it is
   /// empty.
   /// </summary>
   public void ChangeText(string key, bool upperCase = false)
   {
      string result;
      if (upperCase)
         result = SmartLocalization.LanguageManager.Instance.GetTextValue(key).ToUpper();
      else
         result = SmartLocalization.LanguageManager.Instance.GetTextValue(key);

      if (!string.IsNullOrEmpty(result))
      {
         if (gameObject.GetComponent<UnityEngine.UI.Text>() == null)
         {
            if (translatedText == null)
            {
               translatedText = gameObject.GetComponent<TextMesh>();
            }
            translatedText.text = result;
         }
         else
         {
            if (translatedTextUI == null)
            {
               translatedTextUI = gameObject.GetComponent<UnityEngine.UI.Text>();
            }
            translatedTextUI.text = result;
         }
      }
   }

	void Update () 
	{
	}
}
