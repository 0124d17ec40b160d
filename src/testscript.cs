/*
 * Logs the object's name with a short suffix whenever this component is disabled.
 */
using UnityEngine;

public class testscript : MonoBehaviour
{
	void OnDisable ()
	{
		Debug.Log (gameObject.name + "DIs");
	}
}
