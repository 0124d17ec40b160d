/*
 * Scales an object by blending its local scale between two vectors. Begin starts from the present
 * scale or from a given one, and can also set the completion callback, a start delay and the
 * easing method.
 */
using UnityEngine;

/// <summary>
/// Tween the object's local scale.
/// </summary>
public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	Transform mTrans;

	/// <summary>
	/// Cache the transform.
	/// </summary>
	public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }

	/// <summary>
	/// Tween's current value.
	/// </summary>
	public Vector3 scale { get { return cachedTransform.localScale; } set { cachedTransform.localScale = value; } }

	/// <summary>
	/// Tween the value. The blend is not clamped, so a curve that overshoots overshoots the scale.
	/// </summary>
	protected override void OnUpdate (float factor, bool isFinished) { cachedTransform.localScale = from * (1f - factor) + to * factor; }

	/// <summary>
	/// Start the tweening operation from the present scale.
	/// </summary>
	static public TweenScale Begin (GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = UITweener.Begin<TweenScale>(go, duration);
		comp.from = comp.scale;
		comp.to = scale;
		return comp;
	}

	static public TweenScale Begin (GameObject go, float duration, Vector3 scale, UITweener.OnFinished del)
	{
		TweenScale comp = Begin(go, duration, scale);
		comp.onFinished = del;
		return comp;
	}

	static public TweenScale Begin (GameObject go, float duration, Vector3 from, Vector3 to, UITweener.OnFinished del)
	{
		TweenScale comp = UITweener.Begin<TweenScale>(go, duration);
		comp.from = from;
		comp.to = to;
		comp.onFinished = del;
		return comp;
	}

	static public TweenScale Begin (GameObject go, float duration, Vector3 from, Vector3 to, float delay, UITweener.Method method)
	{
		TweenScale comp = UITweener.Begin<TweenScale>(go, duration);
		comp.from = from;
		comp.to = to;
		comp.delay = delay;
		comp.method = method;
		return comp;
	}
}
