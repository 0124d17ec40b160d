/*
 * Finds the lower left and right leg bones under the parent body by fixed hierarchy paths, so a
 * ShoeMount can parent its shoes to them. It also places mounted objects just below the trigger.
 * Start finds the legs and initialises any already mounted shoe before base.Start runs.
 */
using UnityEngine;

public class ShoeTrigger : CharacterTrigger
{
    #region private members 	
    #endregion

    #region public members 	
    public ShoeMount m_CurrentShoe;

    public Transform m_LeftLeg;
    public Transform m_RightLeg;
    #endregion

    #region mono 	
    protected override void Start()
    {
        m_LeftLeg = transform.parent.Find("Body1/LeftLeg1 1/LeftLeg2 1/LeftLeg3 1");
        m_RightLeg = transform.parent.Find("Body1/RightLeg1 1/RightLeg2 1/RightLeg3 1");

        if (m_MountedObject != null)
            m_MountedObject.GetComponent<ShoeMount>().Init();

        base.Start();
    }
    #endregion

    #region public methods 	

    protected override void TweenMountDown(GameObject g, Vector3 offset)
    {
        // Target is 0.3 units below the trigger, shifted by the object's ObjectBottom centre, then
        // z-ordered on the Idle layer of the parent's floor.
        g.transform.position = App._Instance.m_Zorder.GetOrderedPosition(transform.position - Vector3.up * 0.3f - g.GetComponent<ObjectBottom>().m_Center, ZLayer.Idle, m_Parent.m_Floor);
    }
    #endregion
}
