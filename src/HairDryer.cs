/*
 * Drives a clickable hood dryer that, when lowered over a seated character, swaps that character's
 * hair for one of its afro styles. A click flips the raised state, and TogglePosition tweens
 * between the two local positions. When the dryer lowers and no afro is in progress, the end of
 * the tween starts MakeAfro. MakeAfro blocks clicks through makingAfro, runs both particle systems
 * for 1.5 seconds and recolours the chosen afro to match the old hair. It then raises the dryer
 * again through TogglePosition with afterAfro set, so the cycle does not repeat.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HairDryer : InteractableObject {

    /// <summary>
    /// Kept across runs of MakeAfro so successive afros cycle: with three afro children, index 0,
    /// 1, 2, 3 picks afros 0, 1, 2, 0.
    /// </summary>
    int index;
	public SoundType m_Sound;
    public ExpressionType m_Emotion;
	Vector3 m_RaisedPosition;
	public Vector3 m_LoweredPosition;
	bool m_IsRaised = true;
	TweenLocalPosition m_Tween;
    public ChairDryer m_Chair;
    ParticleSystem.EmissionModule m_Particle;
    ParticleSystem.EmissionModule m_Particle2;

    bool makingAfro = false;

	protected override void Start() {
		base.Start ();
		m_Tween = GetComponent<TweenLocalPosition> ();
		// The position placed in the scene counts as raised, which matches m_IsRaised starting
		// true.
		m_RaisedPosition = transform.localPosition;
        m_Particle = transform.Find("Particle").GetComponent<ParticleSystem>().emission;
        m_Particle2 = transform.Find("Particle2").GetComponent<ParticleSystem>().emission;
	}
	
	public override void ActionClick(Vector3 mousePosition) {
        if (makingAfro)
            return;
		base.ActionClick (mousePosition);
		m_IsRaised = !m_IsRaised;
		TogglePosition (m_IsRaised);
	}

	void TogglePosition(bool raised, bool afterAfro = false) {
		m_Tween.from = raised ? m_LoweredPosition : m_RaisedPosition;
		m_Tween.to   = raised ? m_RaisedPosition : m_LoweredPosition;
		m_Tween.Reset ();

        if (raised == false && !afterAfro) {
            if (m_Chair.m_Character)
                App._Instance.m_Sounds.PlayOneShot(m_Sound);

            m_Tween.onFinished = delegate {
                StartCoroutine(MakeAfro());
            };
        }
        else
            m_Tween.onFinished = null;

		m_Tween.enabled = true;
	}

    IEnumerator MakeAfro() {
        if (m_Chair.m_Character != null) {
            makingAfro = true;

            m_Particle.enabled = true;
            m_Particle2.enabled = true;

            yield return new WaitForSeconds(1.5f);

            if (m_Chair.m_Character != null) {
                Transform parent = m_Chair.m_Character.transform.Find("Body1/Spine1/Spine2/Spine3/Head 1/Hair");
                List<Transform> afros = new List<Transform>();

                Color color = Color.black;

                // Hides every active hair child; the colour kept is that of the last active child
                // visited, or black if none was active.
                foreach (Transform t in parent) {
                    if (t.gameObject.activeSelf) {
                        color = t.GetComponent<SpriteRenderer>().color;
                        t.gameObject.SetActive(false);
                    }

                    if (t.name.Contains("Afro"))
                        afros.Add(t);
                }

                // Needs at least one child whose name contains Afro, since the modulo divides by
                // the list count.
                Transform selectedAfro = afros[index % afros.Count];
                index++;

                selectedAfro.gameObject.SetActive(true);
                selectedAfro.GetComponent<SpriteRenderer>().color = color;

                foreach (Transform t in selectedAfro) {
                    t.GetComponent<SpriteRenderer>().color = color;
                }
            }

            m_IsRaised = !m_IsRaised;
            TogglePosition(m_IsRaised, true);

            m_Particle.enabled = false;
            m_Particle2.enabled = false;

            if (m_Chair.m_Character != null)
                m_Chair.m_Character.PlayFacialExpression(m_Emotion);

            makingAfro = false;
        }
        yield return null;
    }
}
