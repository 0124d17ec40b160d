/*
 * Scrolls the main texture of the object's renderer sideways. Begin scrolls by a whole number of
 * texture widths (the sign gives the direction) after a delay, starting from the present offset
 * rounded to a whole width, so a repeating texture ends looking as it began.
 */
using UnityEngine;

/// <summary>
/// Tween the main texture offset of the object's material.
/// </summary>
public class TweenUVOffset : UITweener
{
	public Vector2 from;
	public Vector2 to;

	Material mMaterial;

	/// <summary>
	/// Cache the material (the renderer's own instance).
	/// </summary>
	public Material cachedMaterial { get { if (mMaterial == null) mMaterial = GetComponent<Renderer>().material; return mMaterial; } }

	/// <summary>
	/// Tween's current value.
	/// </summary>
	public Vector2 offset { get { return cachedMaterial.mainTextureOffset; } set { cachedMaterial.mainTextureOffset = value; } }

	/// <summary>
	/// Tween the value.
	/// </summary>
	protected override void OnUpdate (float factor, bool isFinished) { offset = from * (1f - factor) + to * factor; }

	/// <summary>
	/// Start the tweening operation: scroll x by `widths` texture widths after `delay` seconds.
	/// </summary>
	static public TweenUVOffset Begin (GameObject go, float duration, int widths, float delay)
	{
		TweenUVOffset comp = UITweener.Begin<TweenUVOffset>(go, duration);
		comp.from = comp.offset;
		comp.to = new Vector2(Mathf.Round(comp.from.x) + widths, comp.from.y);
		comp.delay = delay;
		return comp;
	}
}
