/*
 * Shows the cached app icon as a clickable button that opens the store through the linked
 * more-apps window.
 */
using UnityEngine;
using UnityEngine.UI;
public class MoreAppsIcon : MoreAppsIconBase
{
    public Button m_Button;
    public Image m_Sprite;
    public MoreAppsIOS m_MoreAppsWindow;

    public override void OpenStore()
    {
        m_MoreAppsWindow.OpenStore();
    }

    protected override void Setup()
    {
        string path = GetPersistentPath();
        Texture2D tex = LoadPersistentImage(path + "Icon.png");
        // If no icon file loads, the button is left untouched.
        if (tex != null)
        {
            m_Sprite.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            m_Sprite.SetNativeSize();
            m_Button.onClick.AddListener(OpenStore);
            m_Button.gameObject.SetActive(true);
        }
    }
}
