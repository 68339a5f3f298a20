/*
 * Keeps the required Text component showing the string for localizedKey. Start subscribes to the
 * language manager's change event and fills the text once, each later change refills it, and
 * OnDestroy unsubscribes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SmartLocalization.Editor
{
	[RequireComponent( typeof(Text) )]
	public class LocalizedText : MonoBehaviour 
	{
	   private Text      textObject;

	   public string localizedKey = "INSERT_KEY_HERE";
	
		// Use this for initialization
		void Start() 
		{
		   textObject = GetComponent<Text>();

         LanguageManager localizationLanguageManager = LanguageManager.Instance;
         localizationLanguageManager.OnChangeLanguage += OnChangeLanguage;
         OnChangeLanguage(localizationLanguageManager);
		}

      void OnDestroy() 
      {
         // Unsubscribes only when an instance exists, so Instance is not reached for when there is
         // none.
         if(LanguageManager.HasInstance)
            LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
      }

      void OnChangeLanguage(LanguageManager languageManager)
      {
         // Update Text on Change Language
         textObject.text = LanguageManager.Instance.GetTextValue(localizedKey);
      }
	}
}
