/*
 * A mount that drives its own Animator. The InHands flag is raised when mounted and lowered on
 * reset. With m_DisablinAnimator set, the Animator runs only while mounted. With m_LockAnimation
 * set, the wearer's m_LockedAnimation is held true for as long as the mount is worn.
 */
using UnityEngine;

public class SelfAnimating : AnimatingMount
{
	public bool m_LockAnimation;
	protected Animator m_Animator;
	public bool m_DisablinAnimator = true;

	protected override void Start()
	{
		base.Start();
		m_Animator = GetComponent<Animator>();

		if (m_DisablinAnimator)
		{
			m_Animator.enabled = false;
		}
	}

	public override void SetParent(Transform t)
	{	
		// Attaches to the sibling named Body1 rather than to t itself, so t must have a parent
		// holding such a child.
		transform.SetParent(t.parent.Find("Body1"));
	}

	public override void ActionDown (Vector3 mousePosition)
	{
		base.ActionDown (mousePosition);
	}


	public override void ResetVisual(CharacterTrigger ct)
	{
		base.ResetVisual(ct);

		if (m_DisablinAnimator)
		{
			m_Animator.enabled = false;
		}

		// Set after the optional disable, so the flag is already correct when the Animator is next
		// enabled.
		m_Animator.SetBool("InHands", false);
		
		if (m_LockAnimation)
		{
			ct.m_Parent.m_LockedAnimation = false;
		}
	}

	public override void ApplyMountVisual(CharacterTrigger ct)
	{
		base.ApplyMountVisual (ct);

		if (m_LockAnimation)
		{
			ct.m_Parent.m_LockedAnimation = true;
		}
		
		if (m_DisablinAnimator)
		{
			// Enabled before InHands is set, so the flag takes effect on an active Animator.
			m_Animator.enabled = true;
		}

		m_Animator.SetBool("InHands", true);
	}
}
