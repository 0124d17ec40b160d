/*
 * Deactivates its object m_Delay seconds after Start; Deactivate can also be called directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DeactivateAfterDelay : MonoBehaviour {

	public float		m_Delay;

	private IEnumerator Start()
	{
		yield return new WaitForSeconds(m_Delay);

		Deactivate();
	}

	public void Deactivate()
	{
		gameObject.SetActive(false);
	}
}
