/*
 * Moves an object from where one transform was when the tween began to where another transform is
 * now: world position and rotation, and local scale. The start is recorded in Begin, so the start
 * transform may be the moving object itself.
 */
using UnityEngine;

/// <summary>
/// Tween the object from one transform to another.
/// </summary>
public class TweenTransform : UITweener
{
	public Transform from;
	public Transform to;

	Vector3 mPos;
	Quaternion mRot;
	Vector3 mScale;

	Transform mTrans;

	/// <summary>
	/// Cache the transform.
	/// </summary>
	public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }

	/// <summary>
	/// Tween the value.
	/// </summary>
	protected override void OnUpdate (float factor, bool isFinished)
	{
		if (to == null) return;
		cachedTransform.position = mPos * (1f - factor) + to.position * factor;
		cachedTransform.rotation = Quaternion.Slerp(mRot, to.rotation, factor);
		cachedTransform.localScale = mScale * (1f - factor) + to.localScale * factor;
	}

	/// <summary>
	/// Start the tweening operation.
	/// </summary>
	static public TweenTransform Begin (GameObject go, float duration, Transform from, Transform to)
	{
		TweenTransform comp = UITweener.Begin<TweenTransform>(go, duration);
		comp.from = from;
		comp.to = to;
		comp.mPos = from.position;
		comp.mRot = from.rotation;
		comp.mScale = from.localScale;
		return comp;
	}
}
