/*
 * On click, turns on the particle emission and plays the run sound as a temporary audio object for
 * one second, then destroys that object and stops emission.
 */
using System.Collections;
using UnityEngine;

    public class DrinksMashineButton : InteractableObject
    {
        public ParticleSystem m_Particle;
        public SoundType m_SoundRun;

        public override void ActionClick(Vector3 mousePosition)
        {
            base.ActionClick(mousePosition);
            StartCoroutine(EnableParticles());
        }

        private IEnumerator EnableParticles()
        {
            var em = m_Particle.emission;
            em.enabled = true;
            GameObject tempSound = App._Instance.m_Sounds.CreateAudioShot(m_SoundRun);
            yield return new WaitForSeconds(1);
            Destroy(tempSound);
            em.enabled = false;
        }
    }
