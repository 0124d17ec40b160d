/*
 * Lets draggable objects of the same kind stack on one another. When one enters the trigger of
 * another whose name matches once digits are removed, and that object has nothing on top, it snaps
 * onto the other's SnapPoint child. A falling object snaps at once; a dragged one snaps on the
 * next mouse-up. m_SnappedTop and m_SnappedBelow form a two-way link that SnapToObject sets and
 * OnTriggerExit2D clears. m_InTrigger counts overlapping matches, so a delayed snap does nothing
 * once the objects have separated.
 */
using UnityEngine;
using System.Linq;

public class PlaceSameObjetOnAnother : GravityObject
{
	public PlaceSameObjetOnAnother m_SnappedTop;
	public PlaceSameObjetOnAnother m_SnappedBelow;
	Transform m_SnapPoint;
    int m_InTrigger;

	
	protected override void Start(){
		base.Start();
		m_SnapPoint = transform.Find("SnapPoint");
	}
	/// <summary>
	/// On release, an object still linked to one below snaps back onto it instead of taking the
	/// normal gravity release.
	/// </summary>
	public override void ActionUp (Vector3 mousePosition)
	{
		if(m_SnappedBelow != null){
			SnapToObject(m_SnappedBelow);
		}else{
			base.ActionUp (mousePosition);
		}
	}

	void OnTriggerEnter2D(Collider2D c)
   {
        if(!m_IsDraggable && !m_IsFalling)
            return;

		PlaceSameObjetOnAnother other = c.GetComponent<PlaceSameObjetOnAnother>();
       
        if(other == null)
            return;

		if(!AreStringsEquals(other.name, gameObject.name))
			return;

        m_InTrigger ++;

		//If it touches the same one;
        if(m_SnappedBelow == other)
            return;

		if(m_SnappedTop == other ||  m_SnappedBelow == this)
			return;

		if(other.m_SnappedTop != null)
			return;

		if(m_IsFalling){
			SnapToObject(other);
		}else{
			// While dragged, the snap waits for the mouse-up event, and by then m_InTrigger may
			// have dropped to zero.
			AddEvent(ActionType.Up, gameObject, delegate{
				SnapToObject(other);
			}, 1.0f);
		}
   }

	void OnTriggerExit2D(Collider2D c)
   {
		if(!m_IsDraggable && !m_IsFalling)
            return;

		PlaceSameObjetOnAnother other = c.GetComponent<PlaceSameObjetOnAnother>();
       
        if(other == null)
            return;

		if(!AreStringsEquals(other.name, gameObject.name))
			return;

        m_InTrigger --;

		if(other != m_SnappedBelow)
            return;

		if(m_SnappedBelow == this ||  m_SnappedBelow == this)
			return;

		// Leaving the object beneath unparents this one and clears both ends of the link, so that
		// object can accept a new top.
		if(m_SnappedBelow != null){
			transform.SetParent(null);
			m_SnappedBelow.m_SnappedTop = null;
			m_SnappedBelow = null;
		}
   }

	/// <summary>
	/// Parents this object to the target and tweens it over 0.4 seconds toward the target's
	/// SnapPoint found in Start. Gravity is off during the tween and comes back on when it ends.
	/// </summary>
	public void SnapToObject(PlaceSameObjetOnAnother target){

        if(m_InTrigger == 0)
            return;

		m_SnappedBelow = target;
		target.m_SnappedTop = this;
		transform.SetParent(target.transform);
		EnableGravity(false);
		TweenPosition.Begin(gameObject,0.4f, target.m_SnapPoint.position,transform.position, delegate {
			EnableGravity(true);
		});
	}
  
   /// <summary>
   /// Strips every digit before comparing, so "Cup1" and "Cup2" both become "Cup" and count as the
   /// same kind.
   /// </summary>
   bool AreStringsEquals(string s1, string s2){
		s1 = new string(s1.Where(x => x < '0' || x > '9').ToArray());
		s2 = new string(s2.Where(x => x < '0' || x > '9').ToArray());
		return s1 == s2;
	}

}
