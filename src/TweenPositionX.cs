/*
 * Moves an object along the world X axis only, keeping y and z as they are each frame. Begin wraps
 * the caller's callback, so when the tween finishes the callback runs and then, if asked, the
 * component removes itself from the object.
 */
using UnityEngine;

/// <summary>
/// Tween the object's position.
/// </summary>

[AddComponentMenu("NGUI/Tween/PositionX")]
public class TweenPositionX : UITweener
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
        // Despite the class's axis, this reads and writes world y, and OnUpdate does not use it.
        get { return cachedTransform.position.y; }
        set { cachedTransform.position = new Vector3( cachedTransform.position.x, value, cachedTransform.position.z ); }
    }

	

    /// <summary>
    /// Tween the value.
    /// </summary>

    protected override void OnUpdate (float factor, bool isFinished) { 
        
        // y and z are read again every frame, so other movement on those axes during the tween is
        // kept. For example, from -5 to 5 at factor 0.3 gives x = -2.
        Vector3 vec_pos = new Vector3(
            from * (1f - factor) + to * factor, 
            cachedTransform.position.y,
            cachedTransform.position.z );

        cachedTransform.position = vec_pos;
    }

	

    static public TweenPositionX Begin(GameObject go, float duration, float from, float to, bool destroyafter, UITweener.Method method, UITweener.OnFinished finished)
    {
        TweenPositionX comp = UITweener.Begin<TweenPositionX>(go, duration);
        comp.from = from;
        comp.to = to;
        comp.method = method;
        // With destroyafter, the wrapper destroys the component even when no callback was given.
        comp.onFinished = delegate 
		{
            if(finished!=null)
                finished ();
            // GetComponent returns the first TweenPositionX on go, which is this one when only one
            // is attached.
            if(destroyafter)
                Destroy(go.GetComponent<TweenPositionX>());
        };

        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}
