/*
 * Opens and closes a car's back doors, either from a click on the car or from a press on its
 * BackDoors child. Each toggle flips one shared state, rotates the doors, enables the inner
 * collider only while they are open and plays the matching sound.
 */
using UnityEngine;

public class CarBackdoors : InteractableObject
{
    public AudioClip m_OpenSound;
    public AudioClip m_CloseSound;
    private AudioSource m_Source;

    bool m_IsOpened;
    TweenRotation m_OpenTween;
    Collider2D m_Collider;

    protected override void Start()
    {
        m_Source = GetComponent<AudioSource>();

        m_OpenTween = base.transform.Find("BackDoors").GetComponent<TweenRotation>();
        m_Collider = base.transform.Find("Collider").GetComponent<Collider2D>();
        InteractableObject io = base.transform.Find("BackDoors").GetComponent<InteractableObject>();
        io.m_AutoDestructExtraEvent = false;
        // Registers a Down handler on the BackDoors child that repeats ActionClick's toggle, so
        // pressing the doors themselves also opens and closes them.
        io.AddEvent(ActionType.Down, this.gameObject, delegate()
        {
            m_IsOpened = !m_IsOpened;
            ToggleDoors(m_IsOpened);
            m_Collider.enabled = m_IsOpened;

            m_Source.clip = m_IsOpened ? m_OpenSound : m_CloseSound;
            m_Source.Play();
        }, 1f);
    }

    public override void ActionClick(Vector3 mousePosition)
    {
        m_IsOpened = !m_IsOpened;
        ToggleDoors(m_IsOpened);
        m_Collider.enabled = m_IsOpened;
        base.ActionClick(mousePosition);

        m_Source.clip = m_IsOpened ? m_OpenSound : m_CloseSound;
        m_Source.Play();
    }

    void ToggleDoors(bool open)
    {
        // The doors rotate on x between 0 when closed and -179 degrees when open, starting from
        // the opposite end each time.
        m_OpenTween.from = open ? Vector3.zero : new Vector3(-179f, 0f, 0f);
        m_OpenTween.to = open ? new Vector3(-179f, 0f, 0f) : Vector3.zero;
        m_OpenTween.Reset();

        m_OpenTween.enabled = true;
    }
}
