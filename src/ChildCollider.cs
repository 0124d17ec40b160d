/*
 * Passes every pointer action this collider receives on to a list of InteractableObject targets,
 * so clicks on a child object act on the objects it stands for.
 */
using UnityEngine;

public class ChildCollider : InteractableObject
{
	public InteractableObject[] m_Parent = new InteractableObject[0];

	protected override void Start()
	{
		// The array is filled from the parent only when it is empty, so targets assigned in the
		// inspector are kept, and it is filled before base.Start runs.
		if (this.m_Parent.Length == 0)
		{
			this.m_Parent = base.transform.parent.GetComponents<InteractableObject>();
		}
		base.Start();
	}

	public override void ActionClick(Vector3 mousePosition)
	{
		for (int i = 0; i < this.m_Parent.Length; i++)
		{
			this.m_Parent[i].ActionClick(mousePosition);
		}
	}

	public override void ActionDown(Vector3 mousePosition)
	{
		for (int i = 0; i < this.m_Parent.Length; i++)
		{
			this.m_Parent[i].ActionDown(mousePosition);
		}
	}

	public override void ActionStay(Vector3 mousePosition)
	{
		for (int i = 0; i < this.m_Parent.Length; i++)
		{
			this.m_Parent[i].ActionStay(mousePosition);
		}
	}

	public override void ActionUp(Vector3 mousePosition)
	{
		for (int i = 0; i < this.m_Parent.Length; i++)
		{
			this.m_Parent[i].ActionUp(mousePosition);
		}
	}
}
