/*
 * Blends a color between two values and applies it to the object's UI graphic (a Text, an Image or
 * another Graphic) or, when it has none, to its SpriteRenderer. The faders and the photo flash use
 * it on images.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tween the color of the object's graphic.
/// </summary>
public class TweenTextColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	Graphic mGraphic;
	SpriteRenderer mSprite;

	/// <summary>
	/// Tween's current value; looked up on first use.
	/// </summary>
	public Color color
	{
		get
		{
			FindTarget();
			if (mGraphic != null) return mGraphic.color;
			if (mSprite != null) return mSprite.color;
			return Color.white;
		}
		set
		{
			FindTarget();
			if (mGraphic != null) mGraphic.color = value;
			else if (mSprite != null) mSprite.color = value;
		}
	}

	void FindTarget ()
	{
		if (mGraphic == null && mSprite == null)
		{
			mGraphic = GetComponent<Graphic>();
			if (mGraphic == null) mSprite = GetComponent<SpriteRenderer>();
		}
	}

	/// <summary>
	/// Tween the value. For example, from (0,0,0,0) to (0,0,0,1) at factor 0.5 gives half-opaque black.
	/// </summary>
	protected override void OnUpdate (float factor, bool isFinished) { color = from * (1f - factor) + to * factor; }
}
