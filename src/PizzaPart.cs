/*
 * A topping that mounts only onto a rolled Dough and is stacked in front of earlier toppings.
 */
using UnityEngine;

public class PizzaPart : MountOnly
{
    protected override bool CanAddToTarget(GameObject g)
    {
        return m_Pressed && !m_IsMounted && (!m_Targets.Contains(g)) && (g.GetComponent<Dough>() != null) && g.GetComponent<Dough>().m_Rolled;
    }

    public override void ApplyMountVisual(bool withsound = true)
    {
        m_IsMounted = true;
        Dough dough = m_CurrentMount.GetComponent<Dough>();
        int partIndex;
        // Post-increment: the first part gets index 0 and z -0.001, the third gets 2 and z -0.011,
        // so later parts have smaller z.
        partIndex = dough.m_ProductCount++;

        Vector3 _pos = transform.localPosition;
        // Keeps the part within radius 1.6 of the parent's origin, then stretches it 1.3 times
        // along x.
        _pos = Vector3.ClampMagnitude(_pos, 1.6f);
        _pos.x *= 1.3f;
        _pos.z = -0.005f * partIndex - 0.001f;
        transform.localPosition = _pos;

        App._Instance.m_Sounds.PlayOneShot(SoundType.WearClothes);
        App._Instance.m_Particles.CreateParticle(ParticleType.ClothesWear, transform.position);
        GetComponent<BoxCollider2D>().enabled = false;
    }

    protected override void SetClosestTarget()
    {
        m_CurrentMount = null;
        if (m_Targets.Count == 0)
            return;
        float _min = m_MinDistance;
        for (int i = 0; i < m_Targets.Count; i++)
        {
            // Picks the nearest target strictly closer than m_MinDistance, measured in x and y
            // only. If there is none, m_CurrentMount stays null.
            if (_min > Vector2.Distance(transform.position, m_Targets[i].transform.position))
            {
                m_CurrentMount = m_Targets[i];
                _min = Vector2.Distance(transform.position, m_Targets[i].transform.position);
            }

        }
    }
}
