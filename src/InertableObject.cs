/*
 * A draggable object that keeps sliding sideways after release. While it is held, ActionStay keeps
 * the last four horizontal mouse deltas. ActionUp pads these to four and averages them into
 * m_DragPower, clamped to -1..1. ApplyGravity predicts how far the slide will go and passes that
 * offset to the gravity system. Update then moves the object each frame, dividing the power by
 * 1.05 until it falls below 0.01, with the audio volume following the power.
 */
using System.Collections.Generic;
using UnityEngine;

public class InertableObject : GravityObject
{
    /// <summary>
    /// One-shot callbacks that are cleared after they run, so callers assign them again for each
    /// slide.
    /// </summary>
    public ActionDelegate m_StartRide;
    public ActionDelegate m_StopRide;
    public float m_Friction = 25;
    public bool m_FreeRide;
    /// <summary>
    /// Holds up to four recent Mouse X readings. The 4 sets only the capacity; the list starts
    /// empty.
    /// </summary>
    public List<float> m_DragPowerList = new List<float>(4);
    public float m_DragPower;
    /// <summary>
    /// The power captured at the last ApplyGravity. Update compares the current power with it to
    /// detect the first frame of a slide.
    /// </summary>
    float m_InitialDragPower;
    public bool m_CanSlide;
    public AudioSource m_Source;

    protected override void Start()
    {
        base.Start();
        if (m_Source == null)
            m_Source = GetComponent<AudioSource>();
    }

    void Update()
    {
        if (m_CanSlide)
        {
            // Slides only after release, when m_IsDraggable is false, and while the power is above
            // 0.01.
            if (Mathf.Abs(m_DragPower) > 0.01f && !m_IsDraggable)
            {
                // If the object has an AngleDependingOnGround component, sliding waits until its
                // target z angle is -90.
                if (GetComponent<AngleDependingOnGround>() != null)
                    if (GetComponent<AngleDependingOnGround>().m_TargetAngle.z != -90)
                        return;

                // The two values are exactly equal only before the first division, so m_StartRide
                // fires on the first slide frame.
                if (m_DragPower == m_InitialDragPower)
                {
                    if (m_StartRide != null)
                    {
                        m_StartRide();
                        m_StartRide = null;
                    }
                }
                if (m_Source != null)
                {
                    // Volume is twice the power, so a power of 0.5 or more gives full volume
                    // because AudioSource clamps volume to 1.
                    m_Source.volume = Mathf.Abs(m_DragPower * 2);
                }

                    // Example: a power of 1 falls below 0.01 after about 95 frames (1.05^95 ≈
                    // 103). For a negative power both signs flip, so the step stays positive and
                    // the object moves left.
                    m_DragPower /= 1.05f;
                    float direction = m_DragPower <= 0 ? -1 : 1;
                    transform.position = Vector3.MoveTowards(transform.position, transform.position + new Vector3(direction * 4, 0, 0), direction * 10 * Time.deltaTime * m_DragPower);
                OrderObject(ZLayer.Idle);
            }
            else if (Mathf.Abs(m_DragPower) <= 0.01f)
            {
                
                // Below the threshold, the slide sound stops and m_StopRide runs once.
                if (m_Source != null)
                {
                    if (m_Source.isPlaying)
                        m_Source.Stop();                   
                }

                if (m_StopRide != null)
                {
                    m_StopRide();
                    m_StopRide = null;
                }
            }
        }
    }

    /// <summary>
    /// A tilted object that is still sliding plays the one-shot and returns early. A released
    /// object that is sliding starts its looping source instead, if the source is not already
    /// playing. Otherwise the plain drop sound plays.
    /// </summary>
    public override void DropSound()
    {
        bool playBase = true;

        if (GetComponent<AngleDependingOnGround>() != null)
            if (GetComponent<AngleDependingOnGround>().m_TargetAngle.z != -90)
            {
                if (m_CanSlide && Mathf.Abs(m_DragPower) > 0.01f)
                {
                    App._Instance.m_Sounds.PlayOneShot(m_DropSound);
                    return;
                }               
            }

        if (m_CanSlide)
        {
            if (Mathf.Abs(m_DragPower) > 0.01f)
                if (!m_IsDraggable)
                {
                    if (m_Source != null)
                    {
                        if (!m_Source.isPlaying)
                        {
                            m_Source.Play();
                            playBase = false;
                        }
                    }
                }
        }

        if (playBase)
            App._Instance.m_Sounds.PlayOneShot(m_DropSound);
    }

    public override void ActionDown(Vector3 mousePosition)
    {
        CytarenSdk.PlayCheatVideo(30 * 8, false, null, true);
        base.ActionDown(mousePosition);
        // A new grab clears the history and the power so that the previous throw does not carry
        // over, and it stops any slide sound.
        m_DragPowerList.Clear();
        m_DragPower = 0;
        if (m_Source != null)
        {
            if (m_Source.isPlaying)
                m_Source.Stop();
        }
    }

    public override void ActionStay(Vector3 mousePosition)
    {
        if (m_CanSlide)
        {
            // Mouse X is this frame's horizontal pointer movement, so the average reflects recent
            // drag speed.
            AddDragPower(Input.GetAxis("Mouse X"));
            m_DragPower = GetAvarageDragPower();
            m_DragPower = Mathf.Clamp(m_DragPower, -1f, 1f);
        }
        base.ActionStay(mousePosition);
    }

    public override void ActionUp(Vector3 mousePosition)
    {    
        base.ActionUp(mousePosition);       
        // Being mounted turns sliding off and being unmounted turns it on. Without ArmsUpMount,
        // m_CanSlide keeps its current value.
        if (GetComponent<ArmsUpMount>())
        {
            if (GetComponent<ArmsUpMount>().m_IsMounted)
            {
                m_CanSlide = false;
            }
            else
                m_CanSlide = true;
        }
        // Padding with zeros weakens a short drag: a single reading of 0.8 becomes (0.8+0+0+0)/4 =
        // 0.2. It also keeps the average from dividing by zero.
        while (m_DragPowerList.Count < 4)
            m_DragPowerList.Add(0);
        m_DragPower = GetAvarageDragPower();
        m_DragPower = Mathf.Clamp(m_DragPower, -1f, 1f);
    }

    public override void ApplyGravity(bool withsound = true)
    {
        if (m_CanSlide)
        {
            // Runs the same decay as Update ahead of time, with this frame's deltaTime and a
            // factor of 30 per step. Only the x offset is passed to the gravity system.
            m_InitialDragPower = m_DragPower;
            float power = m_DragPower;
            Vector3 newPos = transform.position;
            while (Mathf.Abs(power) > 0.01f)
            {
                power /= 1.05f;
                float direction = m_DragPower <= 0 ? -1 : 1;
                newPos = Vector3.MoveTowards(newPos, newPos + new Vector3(direction * 10, 0, 0), direction * 30 * Time.deltaTime * power);
            }
            App._Instance.m_Gravity.ApplyGravity(this, withsound, new Vector3(newPos.x - transform.position.x, 0, 0));
        }
        else
            App._Instance.m_Gravity.ApplyGravity(this, withsound, Vector3.zero);
    }

    void AddDragPower(float value)
    {
        // When the list is full, each reading shifts one place left, the oldest is dropped and the
        // newest goes into index 3.
        if (m_DragPowerList.Count >= 4)
        {
            for (int i = 0; i < m_DragPowerList.Count - 1; i++)
            {
                m_DragPowerList[i] = m_DragPowerList[i + 1];
            }
            m_DragPowerList[3] = value;
        }
        else
            m_DragPowerList.Add(value);
    }

    /// <summary>
    /// Mean of the stored readings. Every shown caller adds or pads first, so the list is never
    /// empty here.
    /// </summary>
    float GetAvarageDragPower()
    {
        float sum = 0;
        for (int i = 0; i < m_DragPowerList.Count; i++)
            sum += m_DragPowerList[i];
        return sum / m_DragPowerList.Count;
    }
}
