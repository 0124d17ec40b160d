/*
 * Redirects parenting to the configured hand. A Left mount given a transform without Left in its
 * name is parented to the character's left arm trigger, found by a fixed bone path; Right works
 * the same way. With HandType Both neither branch runs, so SetParent leaves the parent unchanged.
 */
using System;
using UnityEngine;

public class MountToOtherHand : AnimatingMount
{
	public override void SetParent(Transform t)
	{
		if (this.m_HandType == MountToOtherHand.HandType.Left)
		{
			if (!t.name.Contains("Left"))
			{
				this.m_OtherHand = t.GetComponent<CharacterTrigger>().m_Parent.transform.Find("Body1/Spine1/Spine2/Spine3/LeftArm1 1/LeftArm2 1/LeftArm3 1").GetComponent<CharacterTrigger>();
				base.transform.SetParent(this.m_OtherHand.transform);
			}
			else
			{
				base.SetParent(t);
			}
		}
		else if (this.m_HandType == MountToOtherHand.HandType.Right)
		{
			if (!t.name.Contains("Right"))
			{
				this.m_OtherHand = t.GetComponent<CharacterTrigger>().m_Parent.transform.Find("Body1/Spine1/Spine2/Spine3/RightArm1 1/RightArm2 1/RightArm3 1").GetComponent<CharacterTrigger>();
				base.transform.SetParent(this.m_OtherHand.transform);
			}
			else
			{
				base.SetParent(t);
			}
		}
	}

	private CharacterTrigger m_OtherHand;

	public MountToOtherHand.HandType m_HandType;

	public enum HandType
	{
		Both,
		Left,
		Right
	}
}
