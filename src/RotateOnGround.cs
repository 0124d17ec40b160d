/*
 * Turns the object to m_Rotation when its GravityObject reports hitting the ground. If
 * m_RotateBack is set, a press restores the local rotation recorded at start-up.
 */
using UnityEngine;

public class RotateOnGround : InteractableObject
{
	Vector3 m_InitRotation;
	public bool m_RotateBack;
	public Vector3 m_Rotation;

	protected override void Start()
	{
		base.Start();

		if (m_RotateBack)
		{
			m_InitRotation = transform.localEulerAngles;
		}

		// Needs a GravityObject on the same object; its hit-ground callback is replaced here and
		// calls the virtual Rotate, so subclasses can refuse the turn.
		GravityObject go = GetComponent<GravityObject>();
		go.m_HitGroundDelegate = delegate()
		{
			Rotate();
		};
	}
	
	public override void ActionDown(Vector3 mousePosition)
	{
		base.ActionDown(mousePosition);

		RotateBack();
	}

	public override void ActionUp (Vector3 mousePosition)
	{
		base.ActionUp(mousePosition);
	}

	protected virtual void Rotate()
	{
		// Sets the world rotation, whereas RotateBack restores local angles.
		transform.eulerAngles = m_Rotation;
	}

	protected virtual void RotateBack()
	{
		if (m_RotateBack)
		{
			 transform.localEulerAngles = m_InitRotation;
		}
	}
}
