/*
 * Snaps the object to a fixed local rotation while pressed. With m_RotateBack set, release
 * restores the starting rotation, unless GetClosestEvent finds an extra up event.
 */
using UnityEngine;

public class RotateOnDown : InteractableObject
{
	Vector3 m_InitRotation;
	public bool m_RotateBack;
	public Vector3 m_Rotation;

	protected override void Start()
	{
		base.Start();

		if (m_RotateBack)
		{
			// Captured only when m_RotateBack is set, because only then is it restored.
			m_InitRotation = transform.localEulerAngles;
		}
	}
	
	public override void ActionDown(Vector3 mousePosition)
	{
		base.ActionDown(mousePosition);

		transform.localEulerAngles = m_Rotation;
	}

	public override void ActionUp (Vector3 mousePosition)
	{
		base.ActionUp(mousePosition);

		if (m_RotateBack)
		{
			if (GetClosestEvent(ref m_ExtraUpEvent) == null)
			{
				transform.localEulerAngles = m_InitRotation;
				Debug.Log ("Init rotation");
			}
		}
	}
}
