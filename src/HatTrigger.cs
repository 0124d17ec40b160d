/*
 * After the base mount, plays the clothes-wearing sound and a particle offset in z from the mount,
 * unless playExpression is false.
 */
using UnityEngine;

public class HatTrigger : CharacterTrigger {

	protected override void MountObject(MountRefactor mount, bool playExpression = true) {
		base.MountObject (mount, playExpression);
		if (playExpression) {
			App._Instance.m_Sounds.PlayOneShot (SoundType.WearClothes);
			App._Instance.m_Particles.CreateParticle(ParticleType.ClothesWear, mount.transform.position + new Vector3(0, 0, -0.2f), 2f);
		}
	}
}
