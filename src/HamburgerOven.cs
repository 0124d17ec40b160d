/*
 * Cooking zone that tracks objects tagged Food, FoodExchangable or Potatoes inside its trigger and
 * marks them edible. It keeps the particles and audio on while any of them remain.
 */
using UnityEngine;
using System.Collections.Generic;

public class HamburgerOven : MonoBehaviour {
	
	public ParticleSystem m_Particle;
	public AudioSource m_Audio;
	public List<GameObject> m_Hamburgers = new List<GameObject>();
	ParticleSystem.EmissionModule m_Emision;

	void Start() {
		m_Emision = m_Particle.GetComponent<ParticleSystem> ().emission;
	}
	void Update() {
		// Destroyed items never raise an exit, so while emitting this checks whether any entry is
		// still alive; destroyed Unity objects compare equal to null.
		if(m_Hamburgers.Count > 0 && m_Emision.enabled) {
			bool anyHamburger = false;
			for(int i = 0; i < m_Hamburgers.Count; i++) {
				if (m_Hamburgers [i] != null) {
					anyHamburger = true;
				}
			}
			Enable (anyHamburger);
		}
	}
	void OnTriggerEnter2D(Collider2D c) {
		if (c.CompareTag ("Food") || c.CompareTag ("FoodExchangable") || c.CompareTag("Potatoes")) {
			if (!m_Hamburgers.Contains (c.gameObject)) {
				m_Hamburgers.Add (c.gameObject);
			}
			if (c.GetComponent<CanEatFood> ()) {
				c.GetComponent<CanEatFood> ().m_Eatable = true;
			}
		}
		if (m_Hamburgers.Count > 0) 
			Enable (true);
	}

	void OnTriggerExit2D(Collider2D c) {
		if (c.CompareTag ("Food") || c.CompareTag ("FoodExchangable") || c.CompareTag ("Potatoes")) {
			if (m_Hamburgers.Contains (c.gameObject)) {
				m_Hamburgers.Remove (c.gameObject);
			}
		}
		if (m_Hamburgers.Count <= 0) 
			Enable (false);
	}

	void Enable(bool value) {
		if (m_Particle) {
			m_Emision.enabled = value;
		}
		if (m_Audio) {
			// Turns off the AudioSource component itself rather than pausing it.
			m_Audio.enabled = value;
		}
	}
}
