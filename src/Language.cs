/*
 * Maps the device's system language to a two-letter code that the localization scripts pass to the
 * language manager and use to pick sprites.
 */
using UnityEngine;

public static class Language
{
    public static string GetLang()
    {
        switch (Application.systemLanguage)
        {
            case SystemLanguage.French:
                return "fr";
            case SystemLanguage.Italian:
                return "it";
            case SystemLanguage.German:
                return "de";
            case SystemLanguage.Portuguese:
                return "pt";
            case SystemLanguage.Russian:
                return "ru";
            case SystemLanguage.Spanish:
                return "es";
            // English and every unlisted language fall through to "en", so the result is never
            // null.
            case SystemLanguage.English:
            default:
                return "en";
        }
    }
}
