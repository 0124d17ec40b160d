// Stand-in for SmartLocalization's LanguageManager: reads each language's texts from the data file
// Languages/<code>.txt shipped next to the game (lines key=text; lines starting with # are comments).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace SmartLocalization
{
	public class LanguageManager
	{
		private static LanguageManager s_Instance;

		private string m_Language;
		private Dictionary<string, string> m_Texts = new Dictionary<string, string>();

		public static LanguageManager Instance
		{
			get
			{
				if (s_Instance == null)
				{
					s_Instance = new LanguageManager();
					s_Instance.ChangeLanguage("en");
				}
				return s_Instance;
			}
		}

		// A language with no data file is refused and the current one kept.
		public void ChangeLanguage(string languageCode)
		{
			if (languageCode == m_Language)
				return;
			string path = Path.Combine(AppContext.BaseDirectory, "Languages", languageCode + ".txt");
			if (!File.Exists(path))
			{
				Debug.LogWarning("LanguageManager: no texts for language " + languageCode);
				return;
			}
			var texts = new Dictionary<string, string>();
			foreach (string line in File.ReadAllLines(path))
			{
				int eq = line.IndexOf('=');
				if (line.StartsWith("#") || eq < 0)
					continue;
				texts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1);
			}
			m_Texts = texts;
			m_Language = languageCode;
		}

		// A key the current language lacks gives null.
		public string GetTextValue(string key)
		{
			string text;
			if (key != null && m_Texts.TryGetValue(key, out text))
				return text;
			Debug.LogWarning("LanguageManager: no text for key " + key + " in language " + m_Language);
			return null;
		}
	}
}
