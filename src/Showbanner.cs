/*
 * Empty placeholder: Start, Update and Showinterstitial do nothing.
 */
using UnityEngine;

public class Showbanner : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}

	public void Showinterstitial() {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
