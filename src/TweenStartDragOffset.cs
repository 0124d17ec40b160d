/*
 * Eases a MovingObject's drag offset (the gap between the finger and the object) from one vector
 * to another, so a picked-up object glides to its pick offset instead of jumping. It writes only
 * while the object is being dragged, since releasing clears the offset.
 */
using UnityEngine;

/// <summary>
/// Tween the drag offset of the object's MovingObject.
/// </summary>
public class TweenStartDragOffset : UITweener
{
	public Vector3 from;
	public Vector3 to;

	MovingObject mObject;

	/// <summary>
	/// Cache the moving object.
	/// </summary>
	public MovingObject cachedObject { get { if (mObject == null) mObject = GetComponent<MovingObject>(); return mObject; } }

	/// <summary>
	/// Tween the value.
	/// </summary>
	protected override void OnUpdate (float factor, bool isFinished)
	{
		if (cachedObject != null && cachedObject.m_IsDraggable) cachedObject.m_StartDragOffset = from * (1f - factor) + to * factor;
	}

	/// <summary>
	/// Start the tweening operation.
	/// </summary>
	static public TweenStartDragOffset Begin (GameObject go, float duration, Vector3 from, Vector3 to)
	{
		TweenStartDragOffset comp = UITweener.Begin<TweenStartDragOffset>(go, duration);
		comp.from = from;
		comp.to = to;
		return comp;
	}
}
