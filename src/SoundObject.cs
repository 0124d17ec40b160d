/*
 * Plays its required AudioSource on every click, after the base click handling; a subclass can
 * change the source before calling in.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundObject : InteractableObject
{
    protected AudioSource m_Source;

    protected override void Start()
    {
        base.Start();
        m_Source = GetComponent<AudioSource>();
    }

    public override void ActionClick(Vector3 mousePosition)
    {
        base.ActionClick(mousePosition);
        m_Source.Play();
    }
}
