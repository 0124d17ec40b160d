/*
 * Plays an instrument's looping music while it is mounted on a character. The instrument is
 * registered with m_Sounds and starts at the offset GetInstrumentDelta returns, so it stays in
 * step with other playing instruments. Unmounting stops the music and unregisters it, and picking
 * the instrument up plays a one-shot click sound.
 */
using UnityEngine;

public class InstrumentMount : MountToOtherHand
{
    AudioSource m_Source;
    public AudioClip m_ClickSound;
    public AudioClip m_MusicSound;

    private float m_PlayTime;

    protected override void Start()
    {
        base.Start();
        m_Source = GetComponent<AudioSource>();
    }

    void OnEnable()
    {
        if(m_IsMounted && m_Source)
            m_Source.Play();
    }

    public override void ApplyMountVisual(CharacterTrigger ct)
    {
        base.ApplyMountVisual(ct);

        App._Instance.m_Sounds.AddInstrument(transform); 
        float delta = App._Instance.m_Sounds.GetInstrumentDelta();
        m_Source.clip = m_MusicSound;
        // Starting at the shared offset instead of zero keeps this loop aligned with instruments
        // already playing.
        m_Source.time = delta;
        m_Source.loop = true;
        m_Source.Play();
    }

    public override void ResetVisual(CharacterTrigger ct)
    {
        base.ResetVisual(ct);
        m_Source.loop = false;
        m_Source.Stop();

        App._Instance.m_Sounds.RemoveInstrument(transform);
    }

    /// <summary>
    /// While the music or click sound is playing, clicks are ignored and the base click handling
    /// does not run.
    /// </summary>
    public override void ActionClick(Vector3 mousePosition)
    {
        if(m_Source!= null && m_Source.isPlaying)
        {
            return;
        }
        base.ActionClick(mousePosition);
    }

    public override void PickSound()
    {
        m_Source.clip = m_ClickSound;
        m_Source.loop = false;
        m_Source.Play();
    }
}
