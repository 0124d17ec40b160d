/*
 * Blends the color of the object's SpriteRenderer between two values.
 */
using UnityEngine;

/// <summary>
/// Tween the sprite's color.
/// </summary>
public class TweenSpriteColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	SpriteRenderer mSprite;

	/// <summary>
	/// Cache the sprite renderer.
	/// </summary>
	public SpriteRenderer cachedSprite { get { if (mSprite == null) mSprite = GetComponent<SpriteRenderer>(); return mSprite; } }

	/// <summary>
	/// Tween the value; an object without a SpriteRenderer is left alone.
	/// </summary>
	protected override void OnUpdate (float factor, bool isFinished)
	{
		if (cachedSprite != null) cachedSprite.color = from * (1f - factor) + to * factor;
	}
}
