/*
 * Runs a clothes hanger that slides along a rail line and carries one ClothesSnapper. Dragging the
 * hanger projects the pointer onto the rail segment. Pulling it more than 0.3 units off the rail
 * detaches the clothing and hands the press over to it. Snapping sets m_SnapObject and the
 * clothing's m_Parent. A Down event registered on the clothing undoes both. Only ClothesSnapper
 * exits reach the base trigger logic.
 */
using UnityEngine;

public class ClothesSnapperHolder : SnapperHolder {

	/// <summary>
	/// Sets up its own fields instead of calling base.Start.
	/// </summary>
	protected override void Start () {
        m_CameraControll = App._Instance.m_Camera;
	    m_Bottom = GetComponent<ObjectBottom>();
        
        if (m_CanOrder && m_DontUseGravityOnStart)
            OrderObject (ZLayer.Idle);
        
        if (m_SnapObject != null) {
        	m_SnapObject.m_InTrigger ++;        // fix for create time at costume holder on scene load
        	
            // Clothing assigned in the scene is placed instantly without sound. The Up event snaps
            // it back whenever it is released while still linked.
            FastSnap (m_SnapObject);
            
            m_SnapObject.AddEvent(ActionType.Up, gameObject, () => {
                if (m_SnapObject != null)
                    SnapDelegate(m_SnapObject);
            });
            
        }
        
        GetComponent<Rigidbody2D>().isKinematic = true;
        
        EnableOrder(false);
    }

    //! Pick Clothes
    public override void ActionDown (Vector3 mousePosition) {
        base.ActionDown(mousePosition);
        
        // Random.Range with ints excludes the upper bound, so adding 1 makes Rack4
        // possible.
        SoundType sType = (SoundType)Random.Range ((int)SoundType.Rack1, (int)SoundType.Rack4 + 1);
        App._Instance.m_Sounds.PlayOneShot(sType);
        
        m_LastPosition  = mousePosition;
        
        
        if (m_Parent != null) {
            // Starting the rail's looping audio at a random point keeps repeated drags from all
            // sounding the same.
            m_Parent.m_Audio.time   = Random.Range (0.0f, m_Parent.m_Audio.clip.length);
            m_Parent.m_Audio.enabled = true;
        }
    }
    //! Drop Clothes
    public override void ActionUp (Vector3 mousePosition) {
        base.ActionUp(mousePosition);
        if (m_Parent != null) {
            m_Parent.m_Audio.enabled = false;
        }
    }
    
    //! Check if could have been the base Clothes holder and relocate 
    protected override void OnTriggerExit2D (Collider2D c) {
        if (c.GetComponent<ClothesSnapper>() == null)
            return;
        
        base.OnTriggerExit2D (c);
    }
    
    //! Create a draggable area to move the clothing along the holder
    public void StartPosition () {
        Vector3 pointerOffset = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
        pointerOffset.z = 0;
        m_DragStartPosition = pointerOffset;
    }
    
    private Vector3                 m_LastPosition;                 //!< The last mouse position
    private Vector3                 m_DragStartPosition;            //!< The start position
    [HideInInspector] public ClothesHolderLine  m_Parent;           //!< The Holder
    
    
    //! Move the clothing
    public override void ActionStay (Vector3 mousePosition) {
        
        if (GetComponent<MovingObject>() == null)
            return;
        
        // mousePos is where the hanger would be if it followed the pointer freely. railPoint is that
        // point clamped onto the rail segment.
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(mousePosition) - m_DragStartPosition;
        Vector3 railPoint = GetClosetPoint (m_Parent.m_HolderStart.position, m_Parent.m_HolderEnd.position, mousePos);
        m_Parent.m_CurrentlyDragging = this;
        
        // More than 0.3 world units off the rail detaches the clothing. Its pick settings, gravity
        // and dragging come back, the hanger releases it, both links are cleared, and
        // ForceObjectDown gives the current press to the clothing.
        if (m_SnapObject != null && Vector2.Distance(mousePos, railPoint) > 0.3f) {
            m_SnapObject.GetComponent<GravityObject>().m_LockPickPosition = m_SnapObject.GetComponent<ClothesSnapper>().m_InitLockPick;
            m_SnapObject.GetComponent<GravityObject>().m_PickOffset = m_SnapObject.GetComponent<ClothesSnapper>().m_InitPickOffset;
            
            m_SnapObject.GetComponent<GravityObject>().enabled = true;
            m_SnapObject.GetComponent<GravityObject>().m_CanDrag = true;
            if (m_SnapObject.GetComponent<ClothesSnapper>().m_Costume)
                m_SnapObject.GetComponent<ClothesSnapper>().m_Costume.GetComponent<GravityObject>().m_CanDrag = true;
            ActionUp (mousePosition);
            
            GameObject g = m_SnapObject.gameObject;
            m_SnapObject.m_Parent = null;
            m_SnapObject = null;
            App._Instance.m_Inputs.ForceObjectDown(g);
            
            
        } else if (m_SnapObject != null) {
            // While attached, the clothing's GravityObject stays off so it travels with the hanger
            // as its child.
            m_SnapObject.GetComponent<GravityObject>().enabled = false;
        }
        
        transform.position = railPoint;
        
        m_Parent.CalcOtherClothes();
        
        // Volume follows how far the pointer moved in screen units since the last frame.
        m_Parent.SoundVolume(Vector3.Distance(m_LastPosition, mousePosition));
        m_LastPosition  = mousePosition;
    }
    
    //! Draggin target
    private Vector3 GetClosetPoint(Vector3 A, Vector3 B, Vector3 P) {
         Vector3 AP = P - A;       //Vector from A to P   
         Vector3 AB = B - A;       //Vector from A to B  
     
         float magnitudeAB = AB.x*AB.x + AB.y*AB.y;     //Magnitude of AB vector (it's length squared)     
         float ABAPproduct = (AP.x * AB.x + AP.y * AB.y);    //The DOT product of a_to_p and a_to_b     
         float distance = ABAPproduct/magnitudeAB;  //The normalized "distance" from a to your closest point 
         
         distance = Mathf.Clamp(distance, 0, 1);
         return A + AB * distance;
     }
    
    //! Snap to holder position
    protected override void SnapDelegate (Snapper go, bool withSound = true) {
        go.GetComponent<GravityObject>().EnableGravity(false);
        if (m_Parent != null)
            go.GetComponent<GravityObject>().m_CanDrag = false;

        go.EnableOrder(false);

        
        m_HoldingObject = true;

        MoveToHolder(go.gameObject, go.m_Offset + m_MyOffset, withSound);

        // Picking the clothing up undoes the snap. OnTriggerEnter2D is called again so the hanger
        // can catch it on the next release.
        go.AddEvent(ActionType.Down, gameObject, () => {
            go.EnableOrder(true);
            m_HoldingObject = false;
            OnReleased(go.gameObject);
            RemoveSnapDelegate(go);
            
            OnTriggerEnter2D(go.GetComponent<Collider2D>());
        });
        m_SnapObject = go;
        if (m_SnapObject != null)
        	m_SnapObject.m_Parent = this;
    }
    
    private void FastSnap (Snapper go) {
        go.GetComponent<GravityObject>().EnableGravity(false);
        if (m_Parent != null)
            go.GetComponent<GravityObject>().m_CanDrag = false;
            
        go.EnableOrder(false);
        
        m_HoldingObject = true;
        InstantMoveToHolder(go.gameObject, go.m_Offset + m_MyOffset);
        go.AddEvent(ActionType.Down, gameObject, () => {
            go.EnableOrder(true);
            m_HoldingObject = false;
        });
        m_SnapObject = go;
        if (m_SnapObject != null) {
            m_SnapObject.m_Parent = this;
        }
    }
    
    protected void InstantMoveToHolder(GameObject g, Vector3 offset = default (Vector3)) {
        // The clothing's bottom centre is lined up with the hanger at 0.1 less z, and it is then
        // parented so it moves with the hanger.
        Vector3 finalPos = new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.1f) - g.GetComponent<ObjectBottom>().m_Center + offset;
        g.transform.position = finalPos;
        g.transform.SetParent(transform);
    }
}
