/*
 * Skips the landing rotation when the surface directly below is on a layer in m_LayerMask.
 */
using UnityEngine;

public class RotateOnGroundHockey : RotateOnGround
{
	public LayerMask m_LayerMask;

	public override void ActionUp (Vector3 mousePosition)
	{
		base.ActionUp (mousePosition);
	}

	protected override void Rotate ()
	{
		// Casts 100 units straight down from m_Bottom's centre, using the GravityObject's mask to
		// choose which surfaces count.
		RaycastHit2D hit = Physics2D.Raycast(m_Bottom.GetCenterPoint(), -Vector2.up, 100, GetComponent<GravityObject>().m_Mask);

		if ((m_LayerMask & (1 << hit.collider.gameObject.layer)) != 0)
			return;

		base.Rotate();
	}
}
