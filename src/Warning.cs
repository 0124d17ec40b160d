/*
 * Shows the landscape warning panel when screen width exceeds height, otherwise the portrait one,
 * so a square screen gets portrait. The object then deactivates itself after 2.5 seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class Warning : MonoBehaviour
{
	public GameObject warningLand;
	public GameObject warningPort;
	public Text ruanzhu_text;
	public Text gongsi_text;

	void Start ()
	{
		if (Screen.width > Screen.height) {
			warningLand.SetActive (true);
			warningPort.SetActive (false);

		} else {
			warningLand.SetActive (false);
			warningPort.SetActive (true);

		}
		StartCoroutine (delayHide ());
	
	}

	void Update ()
	{
	
	}

	IEnumerator delayHide ()
	{
		yield return new WaitForSeconds (2.5f);
		this.gameObject.SetActive (false);
	}
}
