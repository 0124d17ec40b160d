/*
 * Moves an object vertically in world space while keeping it in the scene's depth order. Each
 * frame, the blended y is passed through the app's z-order helper for the idle layer and the given
 * floor. Its z is then replaced with a depth fixed at Begin from the target height plus a ground
 * offset. Begin also wraps the caller's callback so the component destroys itself when finished,
 * if asked.
 */
using UnityEngine;

/// <summary>
/// Tween the object's position.
/// </summary>

[AddComponentMenu("NGUI/Tween/PositionY")]
public class TweenPositionY : UITweener
{
	public float from;
	public float to;
    /// <summary>
    /// This floor index is passed to the ordering helper both in Begin and in every frame, so both
    /// use the same layer.
    /// </summary>
    public int floor;
    Transform mTrans;

    public float groundZ;

	/// <summary>
	/// Cache the transform.
	/// </summary>

	public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }

    /// <summary>
    /// Computed once in Begin, so z stays constant for the whole move and matches the depth the
    /// object has at its end height.
    /// </summary>
    public float FinalZ;
	/// <summary>
	/// Tween's current value.
	/// </summary>

	public float positiony {
        get { return cachedTransform.position.y; }
        set { cachedTransform.position = new Vector3( cachedTransform.position.x, value, cachedTransform.position.z ); }
    }


    /// <summary>
    /// Tween the value.
    /// </summary>

    protected override void OnUpdate (float factor, bool isFinished) { 
        Vector3 vec_pos = new Vector3(
			cachedTransform.position.x,
			from * (1f - factor) + to * factor, 
			cachedTransform.position.z );
        // The ordering helper may adjust the position; only its x and y survive, because FinalZ
        // replaces z on the next line.
        Vector3 newP = App._Instance.m_Zorder.GetOrderedPosition(vec_pos, ZLayer.Idle, floor);
        newP.z = FinalZ;
        cachedTransform.position = newP;    
	}

	

    static public TweenPositionY Begin(GameObject go, float duration, float from, float to, float groundZ, bool destroyafter, UITweener.Method method, UITweener.OnFinished finished,int floor=0)
    {
        TweenPositionY comp = UITweener.Begin<TweenPositionY>(go, duration);
        // Sets this move not to ignore the time scale.
        comp.ignoreTimeScale = false;
        comp.from = from;
        comp.to = to;
        comp.method = method;
        comp.floor = floor;
        comp.groundZ = groundZ;
        // Uses the OrderedObject on go to order the end point (current x, target y, z 0) and adds
        // groundZ to its z. For example, an ordered z of 4 with groundZ 0.5 gives FinalZ 4.5.
        comp.FinalZ =(go.GetComponent<OrderedObject>().GetOrderedPosition(new Vector3(go.transform.position.x,to,0), ZLayer.Idle, floor)+new Vector3(0,0,groundZ)).z;        
        comp.onFinished = delegate 
		{
            if(finished!=null)
                finished ();
            if(destroyafter)
                Destroy(go.GetComponent<TweenPositionY>());
        };
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}
