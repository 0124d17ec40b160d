/*
 * Holds theme sprite sets for a tip panel and can copy one set onto its three panel images.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TipPanl : MonoBehaviour
{
	public enum ThemeType
	{
		A,
		B,
		C
	}

	[Header ("正在编辑主题库")]
	public bool Editing;
	[Header ("主题选择")]
	public ThemeType Theme;
	[Header ("主题库")]
	public ThemeSpriter[] Themes;
	Image[] Panls = new Image[3];

	void Start ()
	{
	}

	void ChangeTheme (Sprite[] sprites)
	{ 
		// Stops at the first null sprite, so later panels keep their current sprites.
		for (int i = 0; i < sprites.Length; i++) {
			if (sprites [i] == null)
				return;
			Panls [i].sprite = sprites [i];
		}
	}
}


[Serializable]
public class ThemeSpriter
{
	public Sprite[] Theme;

	public Sprite this [int index] {
		get{ return Theme [index];}
	}

	/// <summary>
	/// Resets Theme to three empty slots, matching the three panel images.
	/// </summary>
	public void CustomArray ()
	{
		Theme = new Sprite[3];
	}
}
