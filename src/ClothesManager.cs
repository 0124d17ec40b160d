/*
 * Looks up clothes definitions from a list and dresses a Character by putting sprites on its arm,
 * leg and body transforms and textures on its body skin material. ApplyClothes branches on the
 * body part. Upper clothes set the arm and body sprites and optionally a skirt. Lower clothes set
 * the leg sprites, with an override for some upper ids. Full clothes set both. Afterwards it
 * compares the texture priorities of the worn upper and lower ids to tell the material which layer
 * is in front. ResetClothes clears these sprites and textures.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ClothesManager : MainComponent
{
	/// <summary>
	/// Returns the first entry whose name matches exactly, or null when none matches.
	/// </summary>
	public ClothesParameter GetParameters(string ClothesName)
	{
		return this.m_Clothes.FirstOrDefault((ClothesParameter x) => x.m_Name == ClothesName);
	}

	/// <summary>
	/// The id is an index into m_Clothes, so it must be within the list's range.
	/// </summary>
	public void ApplyClothes(Character c, int id)
	{
		this.ApplyClothes(c, this.m_Clothes[id]);
	}

	public bool IsFullBodyClothes(int id)
	{
		return this.m_Clothes[id].m_BodyPart == BodyPart.Full;
	}

	public void ApplyClothes(Character c, ClothesParameter p)
	{
		switch (p.m_BodyPart)
		{
		case BodyPart.Upper:
			this.SetTransform(c.m_ArmRightSprite1, p.m_Right1, p.m_Sprite1, false);
			this.SetTransform(c.m_ArmRightSprite2, p.m_Right2, p.m_Sprite2, false);
			this.SetTransform(c.m_ArmLeftSprite1, p.m_Left1, p.m_Sprite1, false);
			this.SetTransform(c.m_ArmLeftSprite2, p.m_Left2, p.m_Sprite2, false);
			// A skirt replaces the body sprite: the skirt mesh is shown with its texture and bone
			// position and the body sprite is hidden. Without a skirt texture the reverse happens.
			if (p.m_SkirtTexture != null)
			{
				c.m_Skirt.gameObject.SetActive(true);
				c.m_Skirt.GetComponent<Renderer>().material.mainTexture = p.m_SkirtTexture;
				c.m_SkirtBone.localPosition = p.m_SkirtPosition;
				c.m_BodySprite.gameObject.SetActive(false);
			}
			else
			{
				c.m_Skirt.gameObject.SetActive(false);
				this.SetTransform(c.m_BodySprite, p.m_Body, p.m_BodySprite, p.m_MirrorBodySpritesX);
				c.m_BodySprite.gameObject.SetActive(true);
			}
			// Upper clothes write _MainTex and lower clothes write _MainTex1. A null texture
			// leaves the previous one on the material.
			if (p.m_BodyTexture != null)
			{
				c.m_BodySkin.GetComponent<Renderer>().material.SetTexture("_MainTex", p.m_BodyTexture);
			}
			break;
		case BodyPart.Lower:
		{
			// These local slots may be replaced by the leg override below before they are applied.
			TransformStruct right1 = p.m_Right1;
			TransformStruct right2 = p.m_Right2;
			TransformStruct left1 = p.m_Left1;
			TransformStruct left2 = p.m_Left2;
			Sprite sprite1 = p.m_Sprite1;
			Sprite sprite2 = p.m_Sprite2;
			// Upper ids 126 to 135 take leg sprites from m_BigLegSprites and m_SmallLegSprites at
			// index id - 126, so id 130 uses element 4, together with fixed placements. The upper
			// id must therefore be set on the character before lower clothes are applied. A null
			// sprite in those arrays hides that leg part.
			if (c.m_ClothesUpperID > 125 && c.m_ClothesUpperID < 136)
			{
				sprite1 = this.m_BigLegSprites[c.m_ClothesUpperID - 126];
				sprite2 = this.m_SmallLegSprites[c.m_ClothesUpperID - 126];
				if (sprite1 != null)
				{
					right1.m_Scale = new Vector3(0.06f, 0.04f, 1f);
					right1.m_Rotation = new Vector3(0f, 0f, 0f);
					right1.m_Position = new Vector3(0f, -0.074f, 0.001f);
					left1.m_Scale = new Vector3(0.06f, 0.04f, 1f);
					left1.m_Rotation = new Vector3(0f, 0f, 0f);
					left1.m_Position = new Vector3(-0.003f, -0.066f, -0.002f);
				}
				if (sprite2 != null)
				{
					right2.m_Scale = new Vector3(0.06f, 0.04f, 1f);
					right2.m_Rotation = new Vector3(0f, 0f, 0f);
					right2.m_Position = new Vector3(0f, -0.037f, -0.003f);
					left2.m_Scale = new Vector3(0.06f, 0.04f, 1f);
					left2.m_Rotation = new Vector3(0f, 0f, 0f);
					left2.m_Position = new Vector3(-0.003f, -0.044f, -0.003f);
				}
			}
			this.SetTransform(c.m_LegRightSprite1, right1, sprite1, false);
			this.SetTransform(c.m_LegRightSprite2, right2, sprite2, false);
			// Only the left legs get the mirror flag, so one sprite can serve both sides.
			this.SetTransform(c.m_LegLeftSprite1, left1, sprite1, p.m_MirrorSprites);
			this.SetTransform(c.m_LegLeftSprite2, left2, sprite2, p.m_MirrorSprites);
			this.SetTransform(c.m_BodySprite2, p.m_Body, p.m_BodySprite2, false);
			if (p.m_BodyTexture != null)
			{
				c.m_BodySkin.GetComponent<Renderer>().material.SetTexture("_MainTex1", p.m_BodyTexture);
			}
			break;
		}
		case BodyPart.Full:
			this.SetTransform(c.m_ArmRightSprite1, p.m_Right1, p.m_Sprite1, false);
			this.SetTransform(c.m_ArmRightSprite2, p.m_Right2, p.m_Sprite2, false);
			this.SetTransform(c.m_ArmLeftSprite1, p.m_Left1, p.m_Sprite1, false);
			this.SetTransform(c.m_ArmLeftSprite2, p.m_Left2, p.m_Sprite2, false);
			this.SetTransform(c.m_LegRightSprite1, p.m_FullRight1, p.m_FullSprite1, false);
			this.SetTransform(c.m_LegRightSprite2, p.m_FullRight2, p.m_FullSprite2, false);
			this.SetTransform(c.m_LegLeftSprite1, p.m_FullLeft1, p.m_FullSprite1, p.m_MirrorSprites);
			this.SetTransform(c.m_LegLeftSprite2, p.m_FullLeft2, p.m_FullSprite2, p.m_MirrorSprites);
			// Both body sprites use the same m_Body placement.
			this.SetTransform(c.m_BodySprite2, p.m_Body, p.m_BodySprite2, false);
			this.SetTransform(c.m_BodySprite, p.m_Body, p.m_BodySprite, false);
			if (p.m_FullBodyTexture != null)
			{
				c.m_BodySkin.GetComponent<Renderer>().material.SetTexture("_MainTex1", p.m_FullBodyTexture);
			}
			if (p.m_BodyTexture != null)
			{
				c.m_BodySkin.GetComponent<Renderer>().material.SetTexture("_MainTex", p.m_BodyTexture);
			}
			if (p.m_SkirtTexture != null)
			{
				c.m_Skirt.gameObject.SetActive(true);
				c.m_Skirt.GetComponent<Renderer>().material.mainTexture = p.m_SkirtTexture;
				c.m_SkirtBone.localPosition = p.m_SkirtPosition;
			}
			else
			{
				c.m_Skirt.gameObject.SetActive(false);
			}
			break;
		}
		// Layer order needs both ids. If either id is negative, _LowerInFront is left unchanged.
		if (c.m_ClothesLowerID < 0 || c.m_ClothesUpperID < 0)
		{
			return;
		}
		// Lower clothes are in front only when their priority is strictly higher; when the
		// priorities are equal, the upper clothes stay in front.
		if (this.m_Clothes[c.m_ClothesLowerID].m_TexturePriority > this.m_Clothes[c.m_ClothesUpperID].m_TexturePriority)
		{
			c.m_BodySkin.GetComponent<Renderer>().material.SetFloat("_LowerInFront", 1f);
		}
		else
		{
			c.m_BodySkin.GetComponent<Renderer>().material.SetFloat("_LowerInFront", 0f);
		}
	}

	/// <summary>
	/// Empties every sprite and both body textures and hides the skirt, but does not change whether
	/// the sprite objects are active.
	/// </summary>
	public void ResetClothes(Character c)
	{
		c.m_ArmRightSprite1.GetComponent<SpriteRenderer>().sprite = null;
		c.m_ArmRightSprite2.GetComponent<SpriteRenderer>().sprite = null;
		c.m_ArmLeftSprite1.GetComponent<SpriteRenderer>().sprite = null;
		c.m_ArmLeftSprite2.GetComponent<SpriteRenderer>().sprite = null;
		c.m_LegRightSprite1.GetComponent<SpriteRenderer>().sprite = null;
		c.m_LegRightSprite2.GetComponent<SpriteRenderer>().sprite = null;
		c.m_LegLeftSprite1.GetComponent<SpriteRenderer>().sprite = null;
		c.m_LegLeftSprite2.GetComponent<SpriteRenderer>().sprite = null;
		c.m_BodySprite.GetComponent<SpriteRenderer>().sprite = null;
		c.m_BodySprite2.GetComponent<SpriteRenderer>().sprite = null;
		c.m_BodySkin.GetComponent<Renderer>().material.SetTexture("_MainTex1", null);
		c.m_BodySkin.GetComponent<Renderer>().material.SetTexture("_MainTex", null);
		c.m_Skirt.gameObject.SetActive(false);
	}

	/// <summary>
	/// A null sprite deactivates the transform and clears its renderer without touching its
	/// placement. Otherwise the sprite, the flip and the local position, rotation and scale are all
	/// set.
	/// </summary>
	private void SetTransform(Transform t, TransformStruct ts, Sprite s, bool mirrorSprite = false)
	{
		t.gameObject.SetActive(s != null);
		if (s != null)
		{
			t.GetComponent<SpriteRenderer>().sprite = s;
			t.GetComponent<SpriteRenderer>().flipX = mirrorSprite;
			t.localPosition = ts.m_Position;
			t.localEulerAngles = ts.m_Rotation;
			t.localScale = ts.m_Scale;
		}
		else
		{
			t.GetComponent<SpriteRenderer>().sprite = null;
		}
	}

	public Character m_Char;

	public Sprite[] m_BigLegSprites;

	public Sprite[] m_SmallLegSprites;

	public List<ClothesParameter> m_Clothes = new List<ClothesParameter>();
}
