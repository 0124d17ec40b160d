/*
 * Moves an object vertically by blending a y value between two numbers each frame and writing it
 * into the local position. It has no depth ordering and no Begin helper, so from and to are set
 * directly on the component.
 */
using UnityEngine;

/// <summary>
/// Tween the object's position.
/// </summary>

[AddComponentMenu("NGUI/Tween/PositionY")]
public class TweenPositionY_NoOrder : UITweener
{
	public float from;
	public float to;
	Transform mTrans;
	
	/// <summary>
	/// Cache the transform.
	/// </summary>
	
	public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }
	
	/// <summary>
	/// Tween's current value.
	/// </summary>
	
	public float positiony {
		get { return cachedTransform.position.y; }
		set { cachedTransform.localPosition = new Vector3( cachedTransform.localPosition.x, value, cachedTransform.localPosition.z ); }
	}
	
	
	/// <summary>
	/// Tween the value.
	/// </summary>
	
	protected override void OnUpdate (float factor, bool isFinished) 
	{
		// For example, from 0 to 10 at factor 0.4 writes y = 4 and keeps the local x and z.
		positiony = from * (1f - factor) + to * factor; 
    }
}
