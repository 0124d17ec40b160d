/*
 * A mount that, on mounting, sets the rider's parent character to a named animator state and can
 * lock its animation, and undoes both in ResetVisual. An empty state name skips only the animator
 * step; the unlock in ResetVisual still runs before that check.
 */
using UnityEngine;

public class AnimatingMount : MountRefactor
{
	public bool m_LockingAnimation;
	public string m_AnimationStateName;

	public override void ApplyMountVisual(CharacterTrigger ct)
	{
		base.ApplyMountVisual (ct);

		if (m_AnimationStateName == string.Empty) {
			return;
		}

        Debug.Log("-------------------" + this);
		ct.m_Parent.SetAnimatorState (m_AnimationStateName, true);

		if (m_LockingAnimation) {
			ct.m_Parent.m_LockedAnimation = true;
		}
	}

	public override void ResetVisual(CharacterTrigger ct)
	{
		base.ResetVisual (ct);

		if (m_LockingAnimation) {
			ct.m_Parent.m_LockedAnimation = false;
		}


        Debug.Log("-------------------" + this);

        if (m_AnimationStateName == string.Empty) {
			return;
		}
		ct.m_Parent.SetAnimatorState (m_AnimationStateName, false);
	}
}
