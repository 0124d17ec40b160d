/*
 * Slides an object's position relative to its parent, from where it is now to a target point. Each
 * Begin overload captures the present local position as the start, sets the target, optionally
 * sets the easing method and completion callback, and applies the end point at once when the
 * duration is not positive.
 */
using UnityEngine;

/// <summary>
/// Tween the object's position.
/// </summary>

[AddComponentMenu("NGUI/Tween/Local Position")]
public class TweenLocalPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	/// <summary>
	/// Stores the object's own Transform on first access, so later frames skip the property lookup.
	/// </summary>
	Transform mTrans;

	/// <summary>
	/// Cache the transform.
	/// </summary>

	public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }

	/// <summary>
	/// Tween's current value.
	/// </summary>

	public Vector3 position { get { return cachedTransform.localPosition; } set { cachedTransform.localPosition = value; } }

	/// <summary>
	/// Tween the value.
	/// </summary>

	protected override void OnUpdate (float factor, bool isFinished) { cachedTransform.localPosition = from * (1f - factor) + to * factor; }

	/// <summary>
	/// Start the tweening operation.
	/// </summary>

	static public TweenLocalPosition Begin (GameObject go, float duration, Vector3 pos)
	{
		TweenLocalPosition comp = UITweener.Begin<TweenLocalPosition>(go, duration);
		// Reading the start here means a tween begun mid-move continues from the current spot
		// instead of jumping back.
		comp.from = comp.position;
		// For example, starting at (0,0,0) with pos (0,200,0), factor 0.5 places the object at
		// (0,100,0) in parent space.
		comp.to = pos;

		// A non-positive duration puts the object at the target during Begin and disables the
		// component so it stops updating.
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}

	static public TweenLocalPosition Begin (GameObject go, float duration, Vector3 pos, UITweener.Method method)
	{
		TweenLocalPosition comp = UITweener.Begin<TweenLocalPosition>(go, duration);
		comp.from = comp.position;
		comp.to = pos;
		comp.method = method;

		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}

	static public TweenLocalPosition Begin (GameObject go, float duration, Vector3 pos, UITweener.OnFinished del)
	{
		return Begin(go, duration, pos, del, UITweener.Method.Linear);
	}

	static public TweenLocalPosition Begin(GameObject go, float duration, Vector3 pos, UITweener.OnFinished del,  UITweener.Method method)
    {
		TweenLocalPosition comp = UITweener.Begin<TweenLocalPosition>(go, duration);
		comp.from = comp.position;
		comp.to = pos;
		comp.method = method;
		// This assignment replaces any callback already stored on this component.
		comp.onFinished = del;

		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
