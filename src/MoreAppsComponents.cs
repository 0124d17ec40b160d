/*
 * Serializable container for downloaded textures: an icon, main banner and banner list.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MoreAppsComponents
{
    public Texture2D m_Icon;
    public Texture2D m_MainBanner;
    public List<Texture2D> m_Banners = new List<Texture2D>();
    
}
