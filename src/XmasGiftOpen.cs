/*
 * Opens a gift box on click: its items are moved to the box's parent, the box grows, then it plays
 * a sound and particles, shows the items and destroys itself.
 */
using UnityEngine;

public class XmasGiftOpen : InteractableObject {
    public Transform[] m_Gifts;

    public override void ActionClick(Vector3 mousePosition)
    {
        base.ActionClick(mousePosition);
        // The items are moved out first so they survive the Destroy call on the box.
        foreach (Transform g in m_Gifts)
        {
            g.parent = transform.parent;
        }
        TweenScale.Begin(gameObject, 0.4f, new Vector3(1.3f,1.3f,1.3f), () => {
            GrowDone();
        });
    }

    private void GrowDone()
    {
        App._Instance.m_Sounds.PlayOneShot(SoundType.GiftBoxPopUp);

        Vector3 newPosition = transform.position;
        // The particles are offset by 0.1 on z.
        newPosition += new Vector3(0, 0, 0.1f);
        App._Instance.m_Particles.CreateParticle(ParticleType.GiftOpen, newPosition, 2);
        foreach (Transform g in m_Gifts) g.gameObject.SetActive(true);
        Destroy(gameObject, 0.05f);
    }
}
