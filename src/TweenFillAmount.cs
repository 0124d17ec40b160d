/*
 * Fills a UI Image over time by lerping its fill amount between two values. Two Begin overloads
 * start from the image's current fill and jump straight to the end when the duration is not
 * positive; the third takes an explicit start value and has no such branch.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tween the fill amount of an image.
/// </summary>

[AddComponentMenu("NGUI/Tween/Fill Amount")]
public class TweenFillAmount : UITweener
{
	public float from;
	/// <summary>
	/// Defaults to 1, so a tween added in the editor runs from empty (from defaults to 0) to full.
	/// </summary>
	public float to=1f;

	Image mImage;

	/// <summary>
	/// Tween's current value.
	/// </summary>

	public float fillAmount { get { return mImage != null ? mImage.fillAmount : 0f; } set { if (mImage != null) mImage.fillAmount = value; } }

	/// <summary>
	/// The Image is looked up once here; if there is none, fillAmount reads 0 and writes are
	/// ignored.
	/// </summary>
	void Awake() { mImage = GetComponent<Image>(); }

	/// <summary>
	/// Tween the value.
	/// </summary>

	protected override void OnUpdate (float factor, bool isFinished)
	{
		// Mathf.Lerp clamps factor to 0..1, so from 0.2 to 1 at factor 0.5 gives 0.6, and factors
		// outside the range stop at the endpoints.
		fillAmount = Mathf.Lerp(from, to, factor);
	}

	/// <summary>
	/// Start the tweening operation.
	/// </summary>

	static public TweenFillAmount Begin (GameObject go, float duration, float fill)
	{
		TweenFillAmount comp = UITweener.Begin<TweenFillAmount>(go, duration);
		// Starts from whatever fill is showing now, so a new call continues from the current
		// value; with no Image found, this reads 0.
		comp.from = comp.fillAmount;
		comp.to = fill;

		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}

	static public TweenFillAmount Begin (GameObject go, float duration, float fill,float delay)
	{
		TweenFillAmount comp = UITweener.Begin<TweenFillAmount>(go, duration);
		comp.from = comp.fillAmount;
		comp.to = fill;
		comp.delay = delay;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}

	static public TweenFillAmount Begin (GameObject go, float duration, float start, float fill,float delay)
	{
		TweenFillAmount comp = UITweener.Begin<TweenFillAmount>(go, duration);
		// Takes an explicit start value and has no immediate-finish branch for a non-positive
		// duration.
		comp.from = start;
		comp.to = fill;
		comp.delay = delay;
		return comp;
	}
}
