using UnityEngine;

public class ShoeMount : MountRefactor
{
    #region private members 	
    /// <summary>
    /// Guards Init so the start pose is read while the shoes are still children of this object;
    /// reading it after reparenting would record leg-relative values instead.
    /// </summary>
    private bool m_Initialized = false;

    //shoe
    private Vector3 m_LeftStartPosition;
    private Vector3 m_LeftStartRotation;
    private Vector3 m_LeftStartScale;

    private Vector3 m_RightStartPosition;
    private Vector3 m_RightStartRotation;
    private Vector3 m_RightStartScale;
    #endregion

    #region public members 	
    /// <summary>
    /// Leg-relative pose applied in ApplyMountVisual; these values are hidden from the inspector
    /// rather than edited there.
    /// </summary>
    [HideInInspector]
    public Vector3 m_LeftPosition;
    [HideInInspector]
    public Vector3 m_LeftRotation;
    [HideInInspector]
    public Vector3 m_LeftScale;

    [HideInInspector]
    public Vector3 m_RightPosition;
    [HideInInspector]
    public Vector3 m_RightRotation;
    [HideInInspector]
    public Vector3 m_RightScale;

    private Transform m_LeftShoe;
    private Transform m_RightShoe;

    public GameObject m_DeactivationObject;

    public bool m_EnableSlide;
    public AudioClip m_SlideSound;

    public bool m_EnableParticles = false;
    #endregion

    #region mono 	

    protected override void Start()
    {
        base.Start();

        if (!m_Initialized)
            Init();
    }
    #endregion

    #region public methods 

    public void Init()
    {
        // 2.8 × 1.4 gives a uniform 3.92 on every axis, used as the base mount scale and as both
        // shoes' start scale instead of the scale read from the transforms.
        m_InitScale = Vector3.one * 2.8f * 1.4f;

        m_LeftShoe = transform.Find("Left");
        m_RightShoe = transform.Find("Right");

        m_LeftStartPosition = m_LeftShoe.transform.localPosition;
        m_LeftStartRotation = m_LeftShoe.transform.localEulerAngles;
        m_LeftStartScale = Vector3.one * 2.8f * 1.4f;

        m_RightStartPosition = m_RightShoe.transform.localPosition;
        m_RightStartRotation = m_RightShoe.transform.localEulerAngles;
        m_RightStartScale = Vector3.one * 2.8f * 1.4f;

        m_Initialized = true;
    }

    public override void ApplyMountVisual(CharacterTrigger ct)
    {
        base.ApplyMountVisual(ct);

        ShoeTrigger st = ct.GetComponent<ShoeTrigger>();

        // Dragging by triggers and the colliders stay off while the shoes are worn; ResetVisual
        // turns dragging and this object's Collider2D back on.
        EnableDraggingByTriggers(false);

        if (!m_Initialized)
            Init();

        // The character loses all drag power and takes its slide flags from this shoe; the slide
        // clip goes on the character's AudioSource, so that component must exist or this chain
        // throws.
        ct.m_Parent.m_DragPower = 0;
        ct.m_Parent.m_DragPowerList.Clear();
        ct.m_Parent.m_CanSlide = m_EnableSlide;
        ct.m_Parent.m_SlidingShoes = m_EnableSlide;
        ct.m_Parent.GetComponent<AudioSource>().clip = m_SlideSound;

        EnableColliders(false);

        m_LeftShoe.SetParent(st.m_LeftLeg);
        m_RightShoe.SetParent(st.m_RightLeg);
        
        m_LeftShoe.transform.localPosition = m_LeftPosition;
        m_LeftShoe.transform.localEulerAngles = m_LeftRotation;
        m_LeftShoe.transform.localScale = m_LeftScale;

        m_RightShoe.transform.localPosition = m_RightPosition;
        m_RightShoe.transform.localEulerAngles = m_RightRotation;
        m_RightShoe.transform.localScale = m_RightScale;
        
        if (m_DeactivationObject != null)
            m_DeactivationObject.SetActive(false);

        // The first apply with m_EnableParticles false skips the sound and particle and then sets
        // the flag, so every later apply plays them.
        if (m_EnableParticles)
        {
            App._Instance.m_Sounds.PlayOneShot(SoundType.WearClothes);
            App._Instance.m_Particles.CreateParticle(ParticleType.ClothesWear, transform.position + new Vector3(0, -0.4f, -1), 2);
        }
        else
            m_EnableParticles = true;

        // Stored on the trigger so it can tell which shoe it is wearing.
        st.m_CurrentShoe = this;
    }

    public override void ResetVisual(CharacterTrigger ct)
    {
        EnableDraggingByTriggers(true);
        GetComponent<Collider2D>().enabled = true;

        ct.m_Parent.m_CanSlide = false;

        m_LeftShoe.SetParent(transform);
        m_RightShoe.SetParent(transform);

        m_LeftShoe.transform.localPosition = m_LeftStartPosition;
        m_LeftShoe.transform.localEulerAngles = m_LeftStartRotation;
        m_LeftShoe.transform.localScale = m_LeftStartScale;

        m_RightShoe.transform.localPosition = m_RightStartPosition;
        m_RightShoe.transform.localEulerAngles = m_RightStartRotation;
        m_RightShoe.transform.localScale = m_RightStartScale;

        // Any rotation left on the root is cleared before the object is dropped 0.6 units below
        // where it stands.
        transform.localEulerAngles = Vector3.zero;

        if (m_DeactivationObject != null)
            m_DeactivationObject.SetActive(true);

        m_IsMounted = false;

        transform.position -= Vector3.up * 0.6f;
    }
    #endregion
}
