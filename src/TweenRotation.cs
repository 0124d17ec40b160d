/*
 * Turns an object by blending its local Euler angles between two vectors. Begin starts from the
 * present angles, taken within half a turn of the target on each axis so the object turns the
 * short way.
 */
using UnityEngine;

/// <summary>
/// Tween the object's local rotation.
/// </summary>
public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	Transform mTrans;

	/// <summary>
	/// Cache the transform.
	/// </summary>
	public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }

	/// <summary>
	/// Tween the value. For example, from (0,0,0) to (0,0,90) at factor 0.5 gives a 45 degree turn
	/// about z.
	/// </summary>
	protected override void OnUpdate (float factor, bool isFinished) { cachedTransform.localRotation = Quaternion.Euler(from * (1f - factor) + to * factor); }

	/// <summary>
	/// Start the tweening operation toward the given Euler angles.
	/// </summary>
	static public TweenRotation Begin (GameObject go, float duration, Vector3 angles)
	{
		TweenRotation comp = UITweener.Begin<TweenRotation>(go, duration);
		Vector3 now = comp.cachedTransform.localEulerAngles;
		comp.from = new Vector3(Near(now.x, angles.x), Near(now.y, angles.y), Near(now.z, angles.z));
		comp.to = angles;
		return comp;
	}

	static public TweenRotation Begin (GameObject go, float duration, Quaternion rot)
	{
		return Begin(go, duration, rot.eulerAngles);
	}

	/// <summary>
	/// The same angle, shifted by whole turns to lie within 180 degrees of target: 350 near 0 is -10.
	/// </summary>
	static float Near (float angle, float target)
	{
		return target + Mathf.Repeat(angle - target + 180f, 360f) - 180f;
	}
}
