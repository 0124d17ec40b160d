/*
 * Gives this sprite's material its own "_ColorUnder" tint from m_Color when the object starts.
 */
using UnityEngine;

public class CreateMaterialInstance : MonoBehaviour {
	public Color m_Color = Color.white;
	void Start () {
		GetComponent<SpriteRenderer>().material.SetColor("_ColorUnder", m_Color);
	}
}
