/*
 * Holds UI references for one app entry: texts, icon and two buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoreAppsButton : MonoBehaviour
{
    public Text m_AppName;
    public Text m_Description;
    public Image m_Icon;
    public Button m_Open;
    public Button m_WatchVideo;
    
}
