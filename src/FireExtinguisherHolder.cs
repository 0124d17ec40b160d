/*
 * A holder zone that flags FireExtinguisher-tagged colliders as inside or outside. Only an
 * extinguisher released inside tweens back to its start. The tagged collider must carry a
 * FireExtinguisher component.
 */
using UnityEngine;

public class FireExtinguisherHolder : MonoBehaviour
{
	#region Callbacks
	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.CompareTag("FireExtinguisher"))
		{
			other.GetComponent<FireExtinguisher>().m_InTrigger = true;
		}
	}

	private void OnTriggerExit2D(Collider2D other)
	{
		if (other.CompareTag("FireExtinguisher"))
		{
			other.GetComponent<FireExtinguisher>().m_InTrigger = false;
		}
	}
	#endregion
}
