/*
 * Moves an object in world space between a start point and a target point given by the caller. The
 * Begin overloads can also set a completion callback, an easing method and a start delay, and they
 * apply the end point at once when the duration is not positive.
 */
using UnityEngine;

/// <summary>
/// Tween the object's position.
/// </summary>

[AddComponentMenu("NGUI/Tween/Position")]
public class TweenPosition : UITweener
{
	/// <summary>
	/// These are world-space endpoints, and every Begin here takes the start from the caller
	/// instead of reading it from the transform.
	/// </summary>
	public Vector3 from;
	public Vector3 to;

	Transform mTrans;

	/// <summary>
	/// Cache the transform.
	/// </summary>

	public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }

	/// <summary>
	/// Tween's current value.
	/// </summary>

	public Vector3 position { get { return cachedTransform.position; } set { cachedTransform.position = value; } }

	/// <summary>
	/// Tween the value.
	/// </summary>

	protected override void OnUpdate (float factor, bool isFinished) { cachedTransform.position = from * (1f - factor) + to * factor; }

	/// <summary>
	/// Start the tweening operation.
	/// </summary>

	static public TweenPosition Begin (GameObject go, float duration, Vector3 pos, Vector3 from)
	{
		// The target point comes before the start point in the parameter list.
		TweenPosition comp = UITweener.Begin<TweenPosition>(go, duration);
		comp.from = from;
		comp.to = pos;

		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}

	static public TweenPosition Begin (GameObject go, float duration, Vector3 pos, Vector3 from, UITweener.OnFinished del,  UITweener.Method method)
	{
		TweenPosition comp = UITweener.Begin<TweenPosition>(go, duration);
		comp.from = from;
		comp.to = pos;
		comp.onFinished = del;
		comp.method = method;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
	static public TweenPosition Begin (GameObject go, float duration, Vector3 pos, Vector3 from, UITweener.OnFinished del)
	{
		return Begin(go, duration, pos, from, del, UITweener.Method.Linear);
	}

	/// <summary>
	/// In this overload the delay comes before the duration, so swapping the two float arguments
	/// changes the timing without any error.
	/// </summary>
	static public TweenPosition Begin (GameObject go, float delay, float duration, Vector3 pos, Vector3 from, UITweener.OnFinished del,  UITweener.Method method)
    {
		TweenPosition comp = UITweener.Begin<TweenPosition>(go, duration);
		comp.delay = delay;
		comp.from = from;
		comp.to = pos;
		comp.onFinished = del;
		comp.method = method;
		// A non-positive duration also skips the delay, because the end point is applied inside
		// Begin.
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
