/*
 * Tilts a gravity object to match the ground under it. CalculateRotation casts a ray down from the
 * bottom center and takes the target angle, bottom center and width from the matching m_Rotations
 * entry. Update then eases toward those targets every frame. Targets are recalculated at Start and
 * while the object is dragged or released. Mounted objects, and objects whose own AnimationSnapper
 * is holding something, are not eased.
 */
using System.Collections.Generic;
using UnityEngine;

public class AngleDependingOnGround : GravityObject {

	public List<GroundTypeAndRotation> m_Rotations = new List<GroundTypeAndRotation>();

    private MountRefactor m_Mount;

	public Vector3 m_TargetAngle;
	private Vector3 m_TargetCenter;
	private float m_TargetWidth;

	protected override void Start ()
    {
		base.Start ();
		EnableOrder (true);
		CalculateRotation ();
		m_Mount = GetComponent<MountRefactor>();
	}

	void Update()
    {
        if(m_Mount!=null && m_Mount.m_IsMounted)
        {
            return;
        }


        if(GetComponent<AnimationSnapper>()!=null )
        {
            if(GetComponent<AnimationSnapper>().m_HoldingObject==true)
            {
                return;
            }
        }

		// Rotates at up to 300 degrees per second and moves the bottom shape at 2 units per
		// second, so a 90° turn takes 0.3 s.
		transform.localRotation = Quaternion.RotateTowards (Quaternion.Euler(transform.localEulerAngles), Quaternion.Euler (m_TargetAngle), 300 * Time.deltaTime);
		m_Bottom.m_Center = Vector3.MoveTowards (m_Bottom.m_Center, m_TargetCenter, 2 * Time.deltaTime);
		m_Bottom.m_Width = Mathf.MoveTowards (m_Bottom.m_Width, m_TargetWidth, 2 * Time.deltaTime);
	}

	public override void ActionStay(Vector3 mousePosition)
	{
		base.ActionStay (mousePosition);
		CalculateRotation ();
	}
	public override void ActionUp(Vector3 mousePosition)
	{
		base.ActionUp (mousePosition);
		CalculateRotation ();
	}

	void CalculateRotation()
	{
        Vector2 StartPoint = m_Bottom.GetCenterPoint();

        // If nothing on m_Mask is hit within 100 units, the old targets stay.
        RaycastHit2D hit = Physics2D.Raycast(StartPoint, -Vector2.up, 100f, m_Mask);
        if (hit.collider == null)
            return;
        for (int i = 0; i < m_Rotations.Count; i++)
        {
            // OR-ing in the hit layer's bit leaves the mask unchanged only if that bit was already
            // set. Later matches overwrite earlier ones, so the last matching entry wins; with no
            // match the old targets stay.
            if (m_Rotations[i].m_Mask == (m_Rotations[i].m_Mask | 1 << (hit.collider.gameObject.layer)))
            {
                m_TargetAngle = m_Rotations[i].m_Angle;
                m_TargetCenter = m_Rotations[i].m_GroundCenter;
                m_TargetWidth = m_Rotations[i].m_GroundWidth;
            }
        }
	}
}
