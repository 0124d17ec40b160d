/*
 * Works as an elevator floor button. While it is held, it sits at a pressed position with its
 * outline hidden. On release it returns to its rest position. A click sends the camera to this
 * button's floor, with a sound.
 */
using UnityEngine;

public class ElevatorButton : InteractableObject
{
	#region Members
	public int m_FloorNumber;
	/// <summary>
	/// This is the rest position, read from the scene in Start before base.Start runs.
	/// </summary>
	private Vector3 m_OffPosition;

	public Vector3 m_OnPosition;

	private SpriteRenderer m_Outline;
	#endregion

	#region Base Callbacks
	// Use this for initialization
	protected override void Start()
	{
		m_OffPosition = transform.localPosition;

		// This needs a child named "ElevatorOutline" with a SpriteRenderer.
		m_Outline = transform.Find("ElevatorOutline").GetComponent<SpriteRenderer>();

		base.Start();
	}

	public override void ActionDown(Vector3 mousePosition)
	{
		base.ActionDown(mousePosition);

		transform.localPosition = m_OnPosition;
		m_Outline.enabled = false;
	}

	public override void ActionUp(Vector3 mousePosition)
	{
		base.ActionUp(mousePosition);

		transform.localPosition = m_OffPosition;
		m_Outline.enabled = true;
	}

	public override void ActionClick(Vector3 mousePosition)
	{
		// The floor switches before the base click handling runs.
		SwitchFloor();
		base.ActionClick(mousePosition);
	}
	#endregion

	#region Private Functions
	private void SwitchFloor()
	{
		// Pressing the button for the floor already shown does nothing, not even the sound.
		if (m_FloorNumber == App._Instance.m_Camera.m_CurrentFloor)
			return; 

		App._Instance.m_Sounds.PlayOneShot(SoundType.Elevator);

		App._Instance.m_Camera.ElevatorSwitchFloor(m_FloorNumber, -1);

		// Buttons are reactivated right after the switch is requested.
		App._Instance.ReactivateButtons();
	}
	#endregion
}
