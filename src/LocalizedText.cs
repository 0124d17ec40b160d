/*
 * Fills a UI Text, or else a TextMesh, with the localized string for m_TextKey, optionally wrapped
 * in bold tags. A delayed SetDirty then makes the UI text rebuild its layout and graphics.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class LocalizedText : MonoBehaviour
{
	public Text m_Text;
	public TextMesh m_TextMesh;
	public string m_TextKey;
    public bool m_UseBold;
	private bool m_Translated = false;

    void OnEnable()
    {
        // SetDirty is invoked by name after 0.1 s, here and after translating, so renaming it
        // stops these calls.
        Invoke("SetDirty", 0.1f);
    }

	protected virtual void Start()
	{
		if (m_Text == null)
		{
			m_Text = GetComponent<Text>();
		}
		if (m_TextMesh == null)
		{
			m_TextMesh = GetComponent<TextMesh>();
		}
		Translate();
	}

    public virtual void Translate(string language = null)
	{
        if (language != null)
        {
            LanguageManager.Instance.ChangeLanguage(language);
        }
        else
        {
            LanguageManager.Instance.ChangeLanguage(Language.GetLang());
        }

		// Text takes precedence, and the TextMesh is filled only when there is no Text.
		if (m_Text != null)
		{
			m_Text.text = LanguageManager.Instance.GetTextValue(m_TextKey);
            if (m_UseBold)
            {
                m_Text.text = "<b>" + m_Text.text + "</b>";
            }
			Invoke("SetDirty", 0.1f);
		}
		else if (m_TextMesh != null)
		{
			m_TextMesh.text = LanguageManager.Instance.GetTextValue(m_TextKey);
            if (m_UseBold)
            {
                m_TextMesh.text = "<b>" + m_TextMesh.text + "</b>";
            }
		}
		m_Translated = true;
	}



	private void SetDirty()
	{
		if (m_Text == null)
		{
			m_Text = GetComponent<Text>();
		}
		// With no Text component there is nothing to mark dirty.
		if (m_Text == null) return;
		m_Text.GetComponent<RectTransform>().hasChanged = true;
		m_Text.SetAllDirty();
	}
}
