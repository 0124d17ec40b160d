/*
 * Moves a UI element's anchored 3D position in a straight line from one vector to another as the
 * base tweener reports progress. Begin attaches the tweener to a game object through the base
 * helper, then sets the endpoints and the start delay.
 */
using UnityEngine;

/// <summary>
/// Tween the object's anchored position.
/// </summary>

[AddComponentMenu("NGUI/Tween/Tween Anchor Position")]
public class TweenAnchorPosition : UITweener
{
	/// <summary>
	/// OnUpdate blends these endpoints as from*(1-factor)+to*factor. For example, from (0,0,0) to
	/// (100,50,0) at factor 0.25 gives (25,12.5,0).
	/// </summary>
	public Vector3 from;
	public Vector3 to;

	/// <summary>
	/// The cachedTransform getter fills this on first access, so GetComponent does not run every
	/// frame.
	/// </summary>
	RectTransform mTrans;

	/// <summary>
	/// Cache the transform.
	/// </summary>

	public RectTransform cachedTransform { get { if (mTrans == null) mTrans = transform.GetComponent<RectTransform>(); return mTrans; } }

	/// <summary>
	/// Tween's current value.
	/// </summary>

	public Vector3 position { get { return cachedTransform.anchoredPosition3D; } set { cachedTransform.anchoredPosition3D = value; } }

	/// <summary>
	/// Tween the value.
	/// </summary>
	protected override void OnUpdate (float factor, bool isFinished) { cachedTransform.anchoredPosition3D = from * (1f - factor) + to * factor; }

	/// <summary>
	/// Start the tweening operation.
	/// </summary>

	static public TweenAnchorPosition Begin (GameObject go, float duration, Vector3 start, Vector3 end, float delay)
	{
		TweenAnchorPosition comp = UITweener.Begin<TweenAnchorPosition>(go, duration);
		comp.from = start;
		comp.to = end;
		comp.delay = delay;
		return comp;
	}
}
