/*
 * Sets a UI Image's sprite to the one assigned for the device language, half a second after Start.
 * It also switches the localization manager to that language.
 */
using UnityEngine;
using SmartLocalization;
using System.Collections.Generic;

public class LocalizedSprite : MonoBehaviour
{
    public Sprite sprite_en;
    public Sprite sprite_fr;
    public Sprite sprite_it;
    public Sprite sprite_de;
    public Sprite sprite_ru;
    public Sprite sprite_pt;
    public Sprite sprite_es;

    private static Dictionary<string, int> lf;

    void Start()
    {
        // Init is invoked by its name as a string, so renaming the method stops the call without a
        // compile error.
        Invoke("Init", 0.5f);
    }

    void Init()
    {
        LanguageManager.Instance.ChangeLanguage(Language.GetLang());
        
        if (Language.GetLang() != null)
        {
            GetComponent<UnityEngine.UI.Image>().sprite = GetSprite(Language.GetLang());
        }
    }

    /// <summary>
    /// The codes match those from Language.GetLang. A code with no case returns null, which would
    /// clear the Image.
    /// </summary>
    Sprite GetSprite(string languageCode)
    {
        switch (languageCode)
        {
            case "en":
                return sprite_en;
            case "fr":
                return sprite_fr;
            case "it":
                return sprite_it;
            case "de":
                return sprite_de;
            case "ru":
                return sprite_ru;
            case "es":
                return sprite_es;
            case "pt":
                return sprite_pt;
            default:
                return null;
        }
    }
}
