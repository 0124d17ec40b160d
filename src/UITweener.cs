/*
 * Base of the tweens. A tween moves a factor from 0 to 1 (or back from 1 to 0 when played
 * backwards) over `duration` seconds after `delay` seconds, shapes it with the easing method and
 * the optional animation curve, and hands it to the subclass's OnUpdate. It advances only while
 * enabled; at the end it applies the end value, disables itself and then calls onFinished once, so
 * a callback may rewind and re-enable it.
 */
using UnityEngine;

public class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		EaseIn,
		EaseOut,
		EaseInOut,
		BounceIn,
	}

	public delegate void OnFinished();

	/// <summary>
	/// Called once each time the tween reaches its end.
	/// </summary>
	public OnFinished onFinished;

	public Method method = Method.Linear;

	/// <summary>
	/// When set (with keys), maps the eased factor to the value passed to OnUpdate.
	/// </summary>
	public AnimationCurve animationCurve;

	public bool ignoreTimeScale = true;

	/// <summary>
	/// Seconds to wait after a rewind before moving.
	/// </summary>
	public float delay = 0f;

	/// <summary>
	/// Seconds from start to end; 0 or less ends on the next frame.
	/// </summary>
	public float duration = 1f;

	float mFactor = 0f;
	bool mForward = true;
	bool mStarted = false;
	float mDelayLeft = 0f;

	void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;

		// The delay is read on the first frame after a rewind, so it may be set after Reset or Begin.
		if (!mStarted)
		{
			mStarted = true;
			mDelayLeft = delay;
		}
		if (mDelayLeft > 0f)
		{
			mDelayLeft -= delta;
			if (mDelayLeft > 0.0001f) return;
			delta = Mathf.Max(0f, -mDelayLeft);
			mDelayLeft = 0f;
		}

		float step = duration > 0f ? delta / duration : 1f;
		mFactor += mForward ? step : -step;
		// A hair of tolerance, so summed frame times (60 x 1/60 is a bit under 1) end on time.
		bool finished = mForward ? mFactor >= 0.9999f : mFactor <= 0.0001f;
		if (finished) mFactor = mForward ? 1f : 0f;

		Sample(mFactor, finished);

		if (finished)
		{
			enabled = false;
			if (onFinished != null) onFinished();
		}
	}

	/// <summary>
	/// Plays toward the end (forward) or toward the start, continuing from where the tween is now.
	/// </summary>
	public void Play(bool forward)
	{
		mForward = forward;
		enabled = true;
	}

	/// <summary>
	/// Rewinds to the start of the current direction, shows that value and re-arms the delay.
	/// </summary>
	public void Reset()
	{
		mStarted = false;
		mFactor = mForward ? 0f : 1f;
		Sample(mFactor, false);
	}

	/// <summary>
	/// Applies the easing and the curve to a factor of 0..1 and passes the result to OnUpdate.
	/// </summary>
	public void Sample(float factor, bool isFinished)
	{
		float val = Mathf.Clamp01(factor);

		switch (method)
		{
			case Method.EaseIn: val = 1f - Mathf.Cos(val * Mathf.PI * 0.5f); break;
			case Method.EaseOut: val = Mathf.Sin(val * Mathf.PI * 0.5f); break;
			case Method.EaseInOut: val = 0.5f - 0.5f * Mathf.Cos(val * Mathf.PI); break;
			case Method.BounceIn: val = Bounce(val); break;
		}

		if (animationCurve != null && animationCurve.length > 0) val = animationCurve.Evaluate(val);

		OnUpdate(val, isFinished);
	}

	/// <summary>
	/// Reaches the end and bounces back from it with shrinking hops, like a dropped object landing.
	/// </summary>
	static float Bounce(float f)
	{
		if (f < 1f / 2.75f) return 7.5625f * f * f;
		if (f < 2f / 2.75f) { f -= 1.5f / 2.75f; return 7.5625f * f * f + 0.75f; }
		if (f < 2.5f / 2.75f) { f -= 2.25f / 2.75f; return 7.5625f * f * f + 0.9375f; }
		f -= 2.625f / 2.75f;
		return 7.5625f * f * f + 0.984375f;
	}

	/// <summary>
	/// Subclasses apply the shaped factor here.
	/// </summary>
	protected virtual void OnUpdate(float factor, bool isFinished) { }

	/// <summary>
	/// Adds the tween to the object (or reuses the one there), rewinds it without sampling, clears
	/// the delay, method and callback, sets the duration and plays it forward.
	/// </summary>
	static public T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();

		UITweener tw = comp;
		tw.mStarted = false;
		tw.mFactor = 0f;
		tw.mForward = true;
		tw.delay = 0f;
		tw.method = Method.Linear;
		tw.onFinished = null;
		tw.duration = duration;
		tw.enabled = true;
		return comp;
	}
}
