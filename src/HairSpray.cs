/*
 * Spray can that, while held, tints the active hair or beard sprites of a character in front of it
 * toward m_Color. Pressing starts the particles and sound and resets m_Delta, each held call to
 * ActionStay recolours, and release stops both.
 */
using UnityEngine;

public class HairSpray : ArmsUpMount {

	public float m_Delta;
	AudioSource m_AudioSource;
	public Color m_Color;
	public LayerMask m_CharacterLayer;

	ParticleSystem m_Particle;

	protected override void Start() {
		base.Start ();
		m_Particle = transform.Find ("Particle_spray").GetComponent<ParticleSystem> ();
		m_AudioSource = GetComponent<AudioSource> ();
	}

	public override void ActionDown(Vector3 mousePosition) {
		base.ActionDown (mousePosition);
		ParticleSystem.EmissionModule emission = m_Particle.emission;
		emission.enabled = true;
		m_Delta = 0;
		m_AudioSource.Play ();
	}

	public override void ActionStay(Vector3 mousePosition) {
		base.ActionStay (mousePosition);
		ChangeColor ();
	}

	public override void ActionUp(Vector3 mousePosition) {
		base.ActionUp (mousePosition);
		ParticleSystem.EmissionModule emission = m_Particle.emission;
		emission.enabled = false;
		m_AudioSource.Stop ();
	}

	void ChangeColor() {
		// The ray starts 0.2 units up and reaches 1 unit to the right, only on m_CharacterLayer.
		RaycastHit2D hit = Physics2D.Raycast (transform.position + Vector3.up * 0.2f, Vector3.right, 1f, m_CharacterLayer);
		if (hit.collider != null) {
			Transform t = hit.collider.transform;
			if (t.name == "BeardParent") {
				Transform parent = t.transform;
				foreach (Transform child in parent) {
					if (child.gameObject.activeSelf) {
						
						// Lerp clamps m_Delta to 0..1 and starts from the current colour, so
						// repeated calls converge on m_Color: with m_Delta at 0.5, black sprayed
						// toward white becomes mid grey.
						Color color = Color.Lerp (child.GetComponent<SpriteRenderer> ().color, m_Color, m_Delta);
						child.GetComponent<SpriteRenderer> ().color = color;

						if (child.childCount > 0) {
							for (int k = 0; k < child.childCount; k++) {
								// Children tagged Respawn keep their own colour.
								if (!child.GetChild (k).CompareTag ("Respawn")) {
									child.GetChild (k).GetComponent<SpriteRenderer> ().color = color;
								}
							}
						}
						// Grows once per active child on each call, so more visible pieces speed
						// up the tint; one child at 60 frames per second adds about 0.00033 per
						// frame.
						m_Delta += Time.deltaTime / 50;
					}
				}
			}

			if (t.name == "HairTrigger") {
				Transform parent = t.parent.Find ("Hair");
				foreach (Transform child in parent) {
					if (child.gameObject.activeSelf) {
						
						Color color = Color.Lerp (child.GetComponent<SpriteRenderer> ().color, m_Color, m_Delta);
						child.GetComponent<SpriteRenderer> ().color = color;

						if (child.childCount > 0) {
							for (int k = 0; k < child.childCount; k++) {
								if (!child.GetChild (k).CompareTag ("Respawn")) {
									child.GetChild (k).GetComponent<SpriteRenderer> ().color = color;
								}
							}
						}
						m_Delta += Time.deltaTime / 50;
					}
				}
			}
		}
	}
}
