/*
 * Starts its AudioSource as soon as the object is pressed, before the base press handling runs.
 */
using UnityEngine;

public class SoundDownObject : InteractableObject
{
    AudioSource m_Source;

    protected override void Start()
    {
        base.Start();
        m_Source = GetComponent<AudioSource>();
    }

    public override void ActionDown(Vector3 mousePosition)
    {
        m_Source.Play();
        base.ActionDown(mousePosition);
    }
}
