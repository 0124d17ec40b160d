/*
 * Invokes the assigned ActionDelegate every frame, skipping it while it is null.
 */
using UnityEngine;

public class ActionOnUpdate : MonoBehaviour
{
	public ActionDelegate m_Action;

	void Update()
	{
		if (m_Action != null) {
			m_Action();		
		}
	}
}
