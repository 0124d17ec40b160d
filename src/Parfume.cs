/*
 * Pressing starts the Particle_flow emission and the sound, and releasing stops them. On each held
 * frame a short ray to the right makes a hit Character show m_SprayEmotion.
 */
using UnityEngine;
using System.Collections;

public class Parfume : ArmsUpMount
{
    public bool m_Loop;
    public Character m_LastTarget;
    public ExpressionType m_SprayEmotion;
    public LayerMask m_CharacterLayer;

    private ParticleSystem m_Particle;
    private AudioSource m_Audio;

    protected override void Start()
    {
        base.Start();
        m_Particle = transform.Find("Particle_flow").GetComponent<ParticleSystem>();
        m_Audio = GetComponent<AudioSource>();
    }

    public override void ActionDown(Vector3 mousePosition)
    {
        base.ActionDown(mousePosition);
        if (m_Particle != null)
            m_Particle.EnableEmission(true);

        if (m_Audio != null)
            m_Audio.Play();
    }

    public override void ActionUp(Vector3 mousePosition)
    {
        base.ActionUp(mousePosition);
        if (m_Particle != null)
            m_Particle.EnableEmission(false);

        if (m_Audio != null)
            m_Audio.Stop();
    }
    public override void ActionStay(Vector3 mousePosition)
    {
        Spray();
        base.ActionStay(mousePosition);
    }

    protected virtual void Spray()
    {
        // Ray of length 1 along world +x from the bottle, hitting only m_CharacterLayer.
        RaycastHit2D _hit = Physics2D.Raycast(transform.position, Vector3.right, 1, m_CharacterLayer);
        if (_hit.collider != null)
        {
            // m_LastTarget makes the expression play once per contact. It is cleared when the ray
            // misses, or with m_Loop by LoopEmotion after 1.5 seconds, which lets the next held
            // frame replay it.
            if (m_LastTarget != null)
                return;

            Character character = (_hit.transform.GetComponent<Character>());
            //if no character, whatever
            if (character == null)
            {
                m_LastTarget = null;
                return;
            }

            //first touch target
            m_LastTarget = character;

            //expression while spraying
            m_LastTarget.PlayFacialExpression(m_SprayEmotion);
            Debug.Log("play");
            if (m_Loop)
            {
                Debug.Log("loop");
                StartCoroutine(LoopEmotion(1.5f));
            }

        }
        else  m_LastTarget = null;
    }

    protected IEnumerator LoopEmotion(float delay)
    {
        Debug.Log(delay);
        yield return new WaitForSeconds(delay);
        Debug.Log("end anim");
        // Clearing the target re-arms Spray while the ray still hits.
        if (m_LastTarget != null)
        {
            m_LastTarget = null;
        }
    }


}
