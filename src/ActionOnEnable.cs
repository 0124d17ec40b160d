/*
 * Invokes the assigned ActionDelegate whenever the object is enabled or ManualCall is used; a null
 * delegate is skipped.
 */
using UnityEngine;

public class ActionOnEnable : MonoBehaviour
{
	public ActionDelegate m_Action;

	void OnEnable()
	{
		if (m_Action != null) {
			m_Action();		
		}
	}

	public void ManualCall()
	{
		if (m_Action != null) {
			m_Action();		
		}
	}
}
