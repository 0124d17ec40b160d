/*
 * A snap holder that poses a Character. When a dragged snapper is released within m_MinDistance,
 * the holder turns off its gravity and ordering, moves it to the holder, sets the named animator
 * state and plays an optional facial expression. A Down event registered at snap time undoes all
 * of this. m_HoldingObject is the flag that AngleDependingOnGround on the same object checks to
 * pause its easing.
 */
using UnityEngine;

public class AnimationSnapper : SnapperHolder {

	public ExpressionType m_Emotion;
	public bool m_LockAnimation;
	public string m_StateName;
	public float m_MinDistance;
	protected override void MoveToHolder(GameObject g, Vector3 offset = default(Vector3), bool withSound = true )
	{
		// The base is always called with sound on, whatever withSound is.
		base.MoveToHolder (g, offset,true);

        Debug.Log("-------------------" + this);

        g.GetComponent<Character>().SetAnimatorState (m_StateName, true);
	}

	protected override void AddSnappEvent (Snapper go)
	{
		go.AddEvent (ActionType.Up, gameObject, () => {
            Debug.Log("action up");
            // A character already locked in an animation is not snapped here.
            if (go.GetComponent<Character>().m_LockedAnimation)
            {
                return;
            }
            SnapDelegate(go);
			OnSnapped(go.gameObject);
		},m_MinDistance);
	}

	protected override void SnapDelegate (Snapper go,bool withSound = true)
	{
		if (m_LockAnimation)
        {
			Debug.Log("locking");
			// The lock blocks other snappers from taking the character until this holder's release
			// handler clears it.
			go.GetComponent<Character>().m_LockedAnimation = true;
		}

		PlayEmotion (go.GetComponent<Character> ());
		
		go.GetComponent<GravityObject>().EnableGravity (false);
		go.EnableOrder (false);
		m_HoldingObject = true;
		// The snapper's offset and the holder's m_MyOffset are added together to place the
		// character.
		MoveToHolder (go.gameObject, go.m_Offset + m_MyOffset,withSound);

		// Registered with distance 1. Pressing the character again releases it: this unlocks and
		// clears the animation, restores gravity and ordering, and reparents it under the floor
		// object at index m_Floor.
		go.AddEvent (ActionType.Down, gameObject, () => {

            if (m_LockAnimation)
            {
				go.GetComponent<Character>().m_LockedAnimation = false;
				Debug.Log("unlocking");
			}


            Debug.Log("-------------------" + this);
			go.GetComponent<Character>().SetAnimatorState (m_StateName, false);

			go.GetComponent<GravityObject>().EnableGravity (true);
			go.EnableOrder (true);
			m_HoldingObject = false;
			OnReleased (go.gameObject);

			go.transform.SetParent(App._Instance.m_Camera.m_FloorObjects[m_Floor].transform);
		}, 1);		
		
		m_SnapObject = go;
		if (m_SnapObject != null) {
			// Recording this holder on the snapper links both sides of the snap.
			m_SnapObject.m_Parent = this;		
		}
	}

	public void PlayEmotion(Character c)
	{
		// A null character is ignored; ExpressionType.None means no expression is played.
		if (c == null) {
			return;		
		}
		if (m_Emotion != ExpressionType.None) {
			c.PlayFacialExpression (m_Emotion);
		}
	}
}
