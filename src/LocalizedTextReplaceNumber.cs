/*
 * Extends LocalizedText by replacing one number with another in the translated string, for both
 * Text and TextMesh.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class LocalizedTextReplaceNumber : LocalizedText
{
    public int m_NumberToReplace = 20;
    public int m_NewNumber = 20;

    protected override void Start()
    {
        base.Start();
    }

    override public void Translate(string language = null)
    {
        base.Translate(language);

        if (m_Text != null)
        {
            // Replace matches text, not whole numbers, so replacing 20 with 5 turns "120 of 20"
            // into "15 of 5".
            m_Text.text = m_Text.text.Replace(m_NumberToReplace.ToString(), m_NewNumber.ToString());
        }
        if (m_TextMesh != null)
        {
            m_TextMesh.text = m_TextMesh.text.Replace(m_NumberToReplace.ToString(), m_NewNumber.ToString());
        }

        Invoke("SetDirty", 0.1f);
    }
}
