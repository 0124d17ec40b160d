/*
 * Drives the two drum sticks of a push-out instrument. When a character snaps on, the sticks move
 * into that character's hands with the configured local poses. On release they go back under the
 * drum. Start looks up the sticks by child name, so it must run before either callback.
 */
using UnityEngine;

public class Drums2 : PushOutInstrument
{
	private Transform m_Stick1;
	private Transform m_Stick2;

	public TransformStruct m_Stick1Transform;
	public TransformStruct m_Stick2Transform;

	#region Base Callbacks

	protected override void Start()
	{
		base.Start();

		// The sticks are found by the child names "Stick1" and "Stick2".
		m_Stick1 = transform.Find("Stick1");
		m_Stick2 = transform.Find("Stick2");

	}

	public override void OnSnapped(GameObject g)
	{
		base.OnSnapped(g);
		Character character = g.GetComponent<Character>();

		// If the character's body already holds a mounted object, the sticks stay on the drum,
		// even though base.OnSnapped has already run.
		if (character.m_BodyTrigger.m_MountedObject != null)
		{
			return;
		}

		// These paths must match the character rig exactly, because Transform.Find returns null
		// for a path that does not match.
		Transform leftArm = character.transform.Find("Body1/Spine1/Spine2/Spine3/LeftArm1 1/LeftArm2 1/LeftArm3 1");
		Transform rightArm = character.transform.Find("Body1/Spine1/Spine2/Spine3/RightArm1 1/RightArm2 1/RightArm3 1");
		m_Stick1.SetParent(leftArm);
		m_Stick2.SetParent(rightArm);

		// The local pose is applied after reparenting, so it is measured in the hand bone's space.
		m_Stick1.localPosition = m_Stick1Transform.m_Position;
		m_Stick1.localEulerAngles = m_Stick1Transform.m_Rotation;
		m_Stick1.localScale = m_Stick1Transform.m_Scale;
		m_Stick2.localPosition = m_Stick2Transform.m_Position;
		m_Stick2.localEulerAngles = m_Stick2Transform.m_Rotation;
		m_Stick2.localScale = m_Stick2Transform.m_Scale;

	}

	public override void OnReleased(GameObject g)
	{
		base.OnReleased(g);
		m_Stick1.SetParent(transform);
		m_Stick2.SetParent(transform);
		// Both sticks return to the same fixed local pose, (0,1,1) with no rotation and unit
		// scale, rather than to a stored start pose.
		m_Stick1.localPosition = new Vector3(0, 1, 1);
		m_Stick1.localEulerAngles = Vector3.zero;
		m_Stick1.localScale = Vector3.one;
		m_Stick2.localPosition = new Vector3(0, 1, 1);
		m_Stick2.localEulerAngles = Vector3.zero;
		m_Stick2.localScale = Vector3.one;

	}

	#endregion
}
