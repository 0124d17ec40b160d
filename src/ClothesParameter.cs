/*
 * Serializable description of one clothes item as ClothesManager reads it: name and body part, a
 * placement and sprite for each arm or leg part, full-body variants, body and skirt textures,
 * mirroring flags, whether a logo may be added, and a colour.
 */
using System;
using UnityEngine;

[Serializable]
public class ClothesParameter
{
	public string m_Name;

	public BodyPart m_BodyPart;

	/// <summary>
	/// Compared between the worn upper and lower items; only a strictly higher lower value puts the
	/// lower layer in front.
	/// </summary>
	public int m_TexturePriority;

	public TransformStruct m_Right1;

	public TransformStruct m_Right2;

	public TransformStruct m_Left1;

	public TransformStruct m_Left2;

	public Vector3 m_SkirtPosition;

	public TransformStruct m_FullRight1;

	public TransformStruct m_FullRight2;

	public TransformStruct m_FullLeft1;

	public TransformStruct m_FullLeft2;

	public TransformStruct m_Body;

	public Sprite m_BodySprite;

	public Sprite m_BodySprite2;

	public Sprite m_Sprite1;

	public Sprite m_Sprite2;

	public Sprite m_FullSprite1;

	public Sprite m_FullSprite2;

	public Texture2D m_BodyTexture;

	public Texture2D m_FullBodyTexture;

	public Texture2D m_SkirtTexture;

	public bool m_MirrorSprites;

	public bool m_MirrorBodySpritesX;

	public bool m_CanAddLogo;

	public Color m_Color = Color.white;
}
