/*
 * Marks an object as an ice cream pot for IceCreamPicker; it has no behaviour of its own.
 */
using UnityEngine;

public class IceCreamPot : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
