/*
 * Holds a character snapped to an instrument and plays looping music, or the character's singing
 * voice when this object is tagged Microphone, kept in step with other instruments through
 * m_Sounds. SnapDelegate freezes the character in place and registers a press handler on it.
 * Pressing the character again undoes the snap, stops the sound and unregisters the instrument.
 */
using UnityEngine;

public class InstrumentSnapper : AnimationSnapper
{
    [HideInInspector]
    public AudioSource m_Source;
    public AudioClip m_ClickSound;
    public AudioClip m_MusicSound;

    protected override void Start()
    {
        base.Start();
        m_Source = GetComponent<AudioSource>();
    }

    public override void ActionClick (Vector3 mousePosition)
    {
        base.ActionClick(mousePosition);

        // The click sound plays only when nothing else is playing, so it never cuts off looping
        // music; the base click still runs first.
        if (m_Source.isPlaying) return;

        if (m_ClickSound == null) return;

        m_Source.clip = m_ClickSound;
        m_Source.loop = false;
        m_Source.Play();
    }

    public override void OnSnapped(GameObject g)
    {
        base.OnSnapped(g);

        App._Instance.m_Sounds.AddInstrument(transform);
        float delta = App._Instance.m_Sounds.GetInstrumentDelta();

        // When tagged Microphone, the snapped object must carry a Character component, because its
        // singing voice becomes the looping clip.
        if (CompareTag("Microphone"))
        {
            m_Source.clip = g.GetComponent<Character>().m_SingingVoice;
        }
        else
        {
            m_Source.clip = m_MusicSound;
        }

        m_Source.time = delta;
        m_Source.loop = true;
        m_Source.Play();
    }

    protected override void SnapDelegate(Snapper go, bool withsound = true)
    {
        if (m_LockAnimation)
        {
            go.GetComponent<Character>().m_LockedAnimation = true;
        }

        PlayEmotion(go.GetComponent<Character>());

        go.GetComponent<GravityObject>().EnableGravity(false);
        go.EnableOrder(false);
        m_HoldingObject = true;

        MoveToHolder(go.gameObject, go.m_Offset + m_MyOffset,withsound);

        // Registered on the character with this object as key, so AddEvent skips it if such a Down
        // entry already exists; Down handlers ignore their range, so the 1.0 has no effect.
        go.AddEvent(ActionType.Down, gameObject, delegate ()
        {

            if (m_LockAnimation)
            {
                go.GetComponent<Character>().m_LockedAnimation = false;
            }

            Debug.Log("-------------------" + go.name + m_StateName);

            go.GetComponent<Character>().SetAnimatorState(m_StateName, false);//should be the stateName of the character


            go.GetComponent<GravityObject>().EnableGravity(true);
            go.EnableOrder(true);
            m_HoldingObject = false;

            // Stopping and unregistering here balances the AddInstrument call made in OnSnapped.
            m_Source.Stop();
            App._Instance.m_Sounds.RemoveInstrument(this.transform);

            go.RemoveEvent(ActionType.Down, gameObject);

            OnReleased(go.gameObject);
            OnTriggerEnter2D(go.GetComponent<Collider2D>());

        }, 1.0f);

        m_SnapObject = go;

        if (m_SnapObject != null)
        {
            m_SnapObject.m_Parent = this;
        }
    }

    public override void OnReleased(GameObject g)
    {
        Debug.Log("release instrument");
        base.OnReleased(g);
    }

}
