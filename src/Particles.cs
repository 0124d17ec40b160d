/*
 * Spawns m_Particles[(int)type] at pos and destroys it after destroy seconds, 2 by default.
 */
using UnityEngine;

public class Particles : MonoBehaviour
{
    public GameObject[] m_Particles;
    public void CreateParticle(ParticleType type, Vector3 pos, float destroy = 2)
    {
        GameObject g = Instantiate(m_Particles[(int)type], pos, Quaternion.identity);
        Destroy(g, destroy);

    }
}
