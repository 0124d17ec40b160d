/*
 * Shows a target object on click. If m_DeactivateTime is positive, it hides the target again after
 * that many seconds.
 */
using UnityEngine;
using System.Collections;

public class EnableObjectOnClick : InteractableObject
{
	public GameObject m_Target; //Object to enable
	public float m_DeactivateTime;

	public override void ActionClick(Vector3 mousePosition)
	{
		base.ActionClick(mousePosition);

		if (m_Target == null)
		{
			return;
		}

		//Reset state
		m_Target.SetActive(false);
		// Turning the target off and then on re-fires its enable callbacks. Stopping coroutines
		// cancels a pending hide, so each click restarts the timer.
		StopAllCoroutines();

		//Enable and start coroutine
		m_Target.SetActive(true);

		// A zero or negative time leaves the target shown until something else hides it.
		if (m_DeactivateTime <= 0)
		{
			return;
		}

		StartCoroutine(DeactivateObject());
	}

	private IEnumerator DeactivateObject()
	{
		yield return new WaitForSeconds(m_DeactivateTime);

		// The target may have been destroyed while waiting.
		if (m_Target != null)
		{
			m_Target.SetActive(false);
		}
	}
}
