/*
 * Runs a draggable character: Start finds its rig parts by hierarchy path, applies saved clothes,
 * randomizes idle and eye timing, and registers it with the app's reposition system. While the
 * character is held, its objects move to layer 21. Crossing the GUI area switches it between the
 * selection-panel camera and the main camera. Animator layer 3 blends in, driven by drag-speed
 * floats averaged over 10 samples. RecalculateAnimator switches the Animator off when layers 1–3
 * have zero weight and no bool state is stored, so anything that changes those weights calls it
 * afterwards. Clothing swaps drop the old item onto the floor with a tween, and expressions play a
 * mouth animation and sound, then return m_CurrentEmotion to Neutral after the clip's length.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Character : InertableObject
{
    /// <summary>
    /// True while the character sits in the GUI selection panel; chooses which camera converts
    /// screen positions to world positions during a drag.
    /// </summary>
    public bool m_InGUI = false;
    private bool m_StartDragInGUI = false;
    /// <summary>
    /// Until this is set, ActionStay leaves the position alone unless the drag point rises more
    /// than 0.1 units above the character.
    /// </summary>
    private bool m_MovedToGame;

    public GameObject m_LowerPart;
    public GameObject m_UpperPart;
    public bool m_SlidingShoes;

    [HideInInspector]
    public string m_AnimationStateName = string.Empty;
    /// <summary>
    /// Current weight of Animator layer 3, the drag layer; it moves at 5 per second, so a full 0 to
    /// 1 blend takes 0.2 s.
    /// </summary>
    private float m_DragLayerWeight = 0.0f;
    /// <summary>
    /// The running MoveToLayerWeight coroutine; it is stopped before a new one starts, so two
    /// blends never drive layer 3 at once.
    /// </summary>
    private Coroutine m_DragLayerCoroutine;
    private Vector2 m_AnimationDragPower = new Vector2();
    public bool m_AnimationStateValue;
    /// <summary>
    /// Rolling windows of at most 10 clamped touch deltas, averaged in ProcessDragging.
    /// </summary>
    private List<float> m_HorizontalValues = new List<float>();
    private List<float> m_VertivalValues = new List<float>();

    [HideInInspector]
    public Animator m_Animator;

    [HideInInspector]
    public Transform m_BodySkin;

    [HideInInspector]
    public Transform m_LegRightSprite1;
    [HideInInspector]
    public Transform m_LegRightSprite2;
    [HideInInspector]
    public Transform m_LegLeftSprite1;
    [HideInInspector]
    public Transform m_LegLeftSprite2;

    [HideInInspector]
    public Transform m_ArmRightSprite1;
    [HideInInspector]
    public Transform m_ArmRightSprite2;
    [HideInInspector]
    public Transform m_ArmLeftSprite1;
    [HideInInspector]
    public Transform m_ArmLeftSprite2;

    [HideInInspector]
    public Transform m_BodySprite2;
    [HideInInspector]
    public Transform m_BodySprite;

    [HideInInspector]
    public Transform m_Skirt;
    [HideInInspector]
    public Transform m_SkirtBone;

    [HideInInspector]
    public CharacterTrigger m_RightTrigger;
    [HideInInspector]
    public CharacterTrigger m_LeftTrigger;
    [HideInInspector]
    public CharacterTrigger m_BodyTrigger;

    private Transform m_Logos;
    /// <summary>
    /// Child index under LogoPositions of the logo being shown, or -1 when none has been shown.
    /// </summary>
    private int m_LastLogosID = -1;

    public ParticleSystem m_MouthParticle;
    public Sprite[] m_MouthSprites;

    public AnimationClip[] m_Emotions;
    public List<SoundList> m_EmotionSound;

    public bool m_LockedAnimation;

    [HideInInspector]
    public ExpressionType m_CurrentEmotion;

    public AudioClip[] m_EmotionsSounds;
    public AudioClip m_SingingVoice;
    [HideInInspector]
    public GameObject m_AudioSource;

    /// <summary>
    /// Indexes into the clothes list, or -1 for none; Start reapplies them, and ApplyLower and
    /// ApplyUpper overwrite them.
    /// </summary>
    public int m_ClothesUpperID = -1;
    public int m_ClothesLowerID = -1;

    /// <summary>
    /// Layer-22 objects that SetLayerRecursively moved to layer 21 during a drag; ActionUp puts
    /// them back on 22 instead of 14.
    /// </summary>
    public List<GameObject> m_MountObjects = new List<GameObject>();

    public int m_SinginAnimationIndex;
    public int m_JumpinAnimationIndex;
    public int m_IdleIndex;

    public Animator m_EmotionsPlayer;

    /// <summary>
    /// Set when the worn upper item covers the whole body; the item is stored in m_UpperPart, so a
    /// new lower or upper item removes it.
    /// </summary>
    public bool m_HasFullBody;

    public bool m_NeedToRemoveUpperSprite;
    public bool m_NeedToRemoveLowerSprite;


    /// <summary>
    /// On first activation OnEnable runs before Start, so m_Animator may still be null and the
    /// parameter blocks are skipped.
    /// </summary>
    void OnEnable()
    {
        if (m_AnimationStateName != string.Empty && m_Animator != null)
        {
            m_Animator.SetBool(m_AnimationStateName, m_AnimationStateValue);
        }

        if (m_Animator != null)
        {
            m_Animator.SetInteger("SingingIndex", m_SinginAnimationIndex);
            m_Animator.SetInteger("JumpingIndex", m_JumpinAnimationIndex);
            m_Animator.SetInteger("IdleIndex", m_IdleIndex);
        }

        StartCoroutine(LateStart());
    }

    /// <summary>
    /// Enables the Animator when forced, when any of layers 1–3 has weight above 0, or when a bool
    /// state name is stored; otherwise it is disabled. Example: force false, all three weights 0
    /// and an empty name gives enabled = false.
    /// </summary>
    public void RecalculateAnimator(bool force = false)
    {
        bool enable = force;
        if (m_Animator == null)
        {
            return;
        }

        if (m_Animator.GetLayerWeight(1) > 0.0f)
        {
            enable = true;
        }
        if (m_Animator.GetLayerWeight(2) > 0.0f)
        {
            enable = true;
        }
        if (m_Animator.GetLayerWeight(3) > 0.0f)
        {
            enable = true;
        }
        if (m_AnimationStateName != string.Empty)
        {
            enable = true;
        }
        m_Animator.enabled = enable;
    }

    /// <summary>
    /// A HatTrigger on the same object ends Start after base.Start, so none of the rig references
    /// are looked up. The paths below must match the hierarchy: Find returns null, and the chained
    /// GetComponent calls then throw.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        if (GetComponent<HatTrigger>() != null)
        {
            return;
        }

        m_Animator = GetComponent<Animator>();
        m_Animator.SetInteger("SingingIndex", m_SinginAnimationIndex);
        m_Animator.SetInteger("JumpingIndex", m_JumpinAnimationIndex);

        // Integer Random.Range excludes the upper bound, so the idle index is 0–3.
        m_IdleIndex = Random.Range(0, 4);
        m_Animator.SetInteger("IdleIndex", m_IdleIndex);

        SetParentForChildren();

        m_BodySkin = transform.Find("Body0");

        m_LegRightSprite1 = transform.Find("Body1/RightLeg1 1/RightSprite1");
        m_LegRightSprite2 = transform.Find("Body1/RightLeg1 1/RightLeg2 1/RightSprite2");
        m_LegLeftSprite1 = transform.Find("Body1/LeftLeg1 1/LeftSprite1");
        m_LegLeftSprite2 = transform.Find("Body1/LeftLeg1 1/LeftLeg2 1/LeftSprite2");

        m_ArmLeftSprite1 = transform.Find("Body1/Spine1/Spine2/Spine3/LeftArm1 1/LeftSprite1");
        m_ArmLeftSprite2 = transform.Find("Body1/Spine1/Spine2/Spine3/LeftArm1 1/LeftArm2 1/LeftSprite2");
        m_ArmRightSprite1 = transform.Find("Body1/Spine1/Spine2/Spine3/RightArm1 1/RightSprite1");
        m_ArmRightSprite2 = transform.Find("Body1/Spine1/Spine2/Spine3/RightArm1 1/RightArm2 1/RightSprite2");

        m_RightTrigger = transform.Find("Body1/Spine1/Spine2/Spine3/RightArm1 1/RightArm2 1/RightArm3 1").GetComponent<CharacterTrigger>();
        m_LeftTrigger = transform.Find("Body1/Spine1/Spine2/Spine3/LeftArm1 1/LeftArm2 1/LeftArm3 1").GetComponent<CharacterTrigger>();
        m_BodyTrigger = transform.Find("BodyTrigger").GetComponent<CharacterTrigger>();

        m_Logos = transform.Find("Body1/Spine1/Spine2/LogoPositions");
        m_BodySprite = transform.Find("Body1/BodySprite");
        m_BodySprite2 = transform.Find("Body1/BodySprite2");

        m_Skirt = transform.Find("Skirt");
        m_SkirtBone = transform.Find("Body1/BodySkirt");

        m_MouthParticle = transform.Find("Body1/Spine1/Spine2/Spine3/Head 1/Mouth/Particle_eating").GetComponent<ParticleSystem>();
        m_EmotionsPlayer = transform.Find("Body1/Spine1/Spine2/Spine3/Head 1/Mouth").GetComponent<Animator>();
        // Gives the mouth a back-reference so CharacterMouth.SetMouthSprite can read
        // m_MouthSprites.
        m_EmotionsPlayer.GetComponent<CharacterMouth>().m_Character = this;

        // Runs after the lookups above, since clothing is applied onto these sprite references.
        ApplyClothes();
        StartCoroutine(LateStart());

        App._Instance.m_Reposition.RegisterCharacter(this);

    }

    /// <summary>
    /// Keeps the eye Animator off for a random 0.1–0.7 s, then runs it at 0.85–1.1 speed, so each
    /// character's eyes start at a different phase. After that it forces the body Animator on.
    /// </summary>
    IEnumerator LateStart()
    {
        Transform t = transform.Find("Body1/Spine1/Spine2/Spine3/Head 1/Eyes");
        if (t != null)
        {

            Animator anim = t.GetComponent<Animator>();
            anim.enabled = false;
            yield return new WaitForSeconds(Random.Range(0.1f, 0.7f));
            anim.enabled = true;
            anim.speed = Random.Range(0.85f, 1.1f);
        }
        RecalculateAnimator(true);
        yield return null;
    }

    /// <summary>
    /// Only objects on layers 0, 14, 21 or 22 change layer, but the children of every object are
    /// still visited.
    /// </summary>
    private void SetLayerRecursively(GameObject obj, int newLayer)
    {
        if (obj == null) return;
        if (obj.layer == 14 ||
            obj.layer == 21 ||
            obj.layer == 0 ||
            obj.layer == 22)
        {
            if (obj.layer == 22 && newLayer == 21)
            {
                m_MountObjects.Add(obj);
            }
            obj.layer = newLayer;
        }

        foreach (Transform child in obj.transform)
        {
            if (child == null)
            {
                continue;
            }
            SetLayerRecursively(child.gameObject, newLayer);
        }
    }

    /// <summary>
    /// Reapplies the saved clothes indexes, checking the upper item for full-body coverage before
    /// applying it.
    /// </summary>
    private void ApplyClothes()
    {
        if (m_ClothesUpperID != -1)
        {
            if (App._Instance.m_Clothes.IsFullBodyClothes(m_ClothesUpperID))
            {
                m_HasFullBody = true;
            }
            App._Instance.m_Clothes.ApplyClothes(this, m_ClothesUpperID);
        }
        if (m_ClothesLowerID != -1)
        {
            App._Instance.m_Clothes.ApplyClothes(this, m_ClothesLowerID);
        }
    }

    /// <summary>
    /// Sliding window: below 10 entries it appends; at 10 it shifts every entry left and writes the
    /// newest at index 9. Example: [a…j] plus k gives [b…j, k].
    /// </summary>
    private void AddDragSpeed(float value, ref List<float> values)
    {
        if (values.Count >= 10)
        {
            for (int i = 0; i < values.Count - 1; i++)
            {
                values[i] = values[i + 1];
            }
            values[10 - 1] = value;
        }
        else
        {
            values.Add(value);
        }
    }

    /// <summary>
    /// Zeroes every entry but keeps the count, so the average restarts at 0 while the window stays
    /// full.
    /// </summary>
    private void FillDragSpeed(float value, ref List<float> values)
    {
        for (int i = 0; i < values.Count; i++)
        {
            values[i] = value;
        }
    }

    private float GetAvarageDragPower(ref List<float> values)
    {
        float value = 0.0f;

        for (int i = 0; i < values.Count; i++)
        {
            value += values[i];
        }
        // An empty list returns 0 instead of dividing by zero.
        return value / (values.Count != 0 ? values.Count : 1);
    }

    public override void ActionDown(Vector3 mousePosition)
    {
        Debug.Log("ActionDown");
        base.ActionDown(mousePosition);
        // Moves the whole hierarchy to layer 21 and forces the Animator on for the drag.
        SetLayerRecursively(gameObject, 21);
        RecalculateAnimator(true);
        if (m_InGUI)
        {
            m_MovedToGame = false;

            m_StartDragInGUI = true;
            // The offset keeps the grabbed point under the pointer, measured with the camera that
            // currently shows the character.
            m_StartDragOffset = App._Instance.m_CharSelectionR.m_Camera.ScreenToWorldPoint(mousePosition) - transform.position;
        }
        else
        {
            m_MovedToGame = true;
            m_StartDragInGUI = false;
            m_StartDragOffset = Camera.main.ScreenToWorldPoint(mousePosition) - transform.position;
        }
        // Only a GUI grab starts the layer-3 blend here; in game ProcessDragging ramps the weight
        // in.
        if (m_InGUI)
        {
            if (m_DragLayerCoroutine != null)
            {
                StopCoroutine(m_DragLayerCoroutine);
            }
            m_DragLayerCoroutine = StartCoroutine(MoveToLayerWeight(1.0f));
        }
    }

    /// <summary>
    /// Leaving the GUI area while the panel is open hands the character to the game camera.
    /// Entering it hands the character back, and the drag position is then recomputed with that
    /// area's camera.
    /// </summary>
    public override void ActionStay(Vector3 mousePosition)
    {
        if (!m_CanDrag)
        {
            return;
        }

        Vector3 dragPosition = Vector3.zero;
        if (m_InGUI)
        {
            dragPosition = App._Instance.m_CharSelectionR.m_Camera.ScreenToWorldPoint(mousePosition) - m_StartDragOffset;
            if (!App._Instance.m_Inputs.IsInGUIArea(dragPosition + m_Bottom.m_Center, m_InGUI) && App._Instance.m_CharSelectionR.m_Opened)
            {
                App._Instance.m_CharSelectionR.MoveCharactersToGame(this, mousePosition);
                m_MovedToGame = true;
                dragPosition = Camera.main.ScreenToWorldPoint(mousePosition) - m_StartDragOffset;
            }
        }
        else
        {
            base.ActionStay(mousePosition);
            dragPosition = Camera.main.ScreenToWorldPoint(mousePosition) - m_StartDragOffset;

            if (App._Instance.m_Inputs.IsInGUIArea(dragPosition + m_Bottom.m_Center, m_InGUI) && App._Instance.m_CharSelectionR.m_Opened)
            {
                App._Instance.m_CharSelectionR.MoveCharacterToGUI(this, mousePosition);
                App._Instance.m_CharSelectionR.FindPosition(this, dragPosition);
                dragPosition = App._Instance.m_CharSelectionR.m_Camera.ScreenToWorldPoint(mousePosition) - m_StartDragOffset;
            }

        }

        // Uses the flag before this frame's lift check, so drag animation starts one frame after
        // the 0.1 unit threshold is passed.
        if (m_MovedToGame)
        {
            ProcessDragging();
        }

        // Example: a GUI grab moved up 0.05 stays put; at 0.15 it starts following and keeps
        // following, since the flag stays set.
        if (m_MovedToGame || dragPosition.y - transform.position.y > 0.1f)
        {
            m_MovedToGame = true;
            if (m_CanOrderWhileDragging)
            {
                transform.position = GetOrderedPosition(dragPosition, ZLayer.Selected, m_Floor);
            }
            else
            {
                transform.position = dragPosition;
            }
        }
    }

    public override void ActionUp(Vector3 mousePosition)
    {
        if (m_DragLayerCoroutine != null)
        {
            StopCoroutine(m_DragLayerCoroutine);
        }
        // Blends layer 3 back to 0, which also decays the drag floats and ends by recalculating
        // the Animator.
        m_DragLayerCoroutine = StartCoroutine(MoveToLayerWeight(0.0f));
        // Mount objects were set to 21 like everything else, so this pass skips them back to 14
        // only after the loop below restores them to 22.
        SetLayerRecursively(gameObject, 14);
        for (int i = 0; i < m_MountObjects.Count; i++)
        {
            m_MountObjects[i].layer = 22;
        }
        m_MountObjects.Clear();
        if (m_SlidingShoes && !CanSlide())
        {
            m_CanSlide = false;
        }
        else if (m_SlidingShoes)
        {
            m_CanSlide = true;
        }
        base.ActionUp(mousePosition);
    }

    /// <summary>
    /// Sliding is allowed only when the first InteractableObject on this object has no closest
    /// extra up event. At least one InteractableObject is required, or indexing [0] throws.
    /// </summary>
    private bool CanSlide()
    {
        InteractableObject io = GetComponents<InteractableObject>()[0];
        ActionDelegate actionUp = io.GetClosestEvent(ref io.m_ExtraUpEvent,false, false);
        return actionUp == null;
    }

    /// <summary>
    /// The stored name stays non-empty even when value is false, so the following
    /// RecalculateAnimator keeps the Animator enabled.
    /// </summary>
    public void SetAnimatorState(string name, bool value)
    {
        m_Animator.SetBool(name, value);
        m_AnimationStateName = name;
        m_AnimationStateValue = value;
        RecalculateAnimator(false);
    }

    /// <summary>
    /// Runs only while layer 1 is in its Idle state or in a transition. Touch deltas are scaled by
    /// 1.5 and clamped to [-1, 1]: 0.4 becomes 0.6 and 2 becomes 1. The smoothed power then moves
    /// toward the window average at 2 per second for small inputs (≤ 0.3) and 5 per second for
    /// larger ones.
    /// </summary>
    private void ProcessDragging()
    {
        if (!m_Animator.GetCurrentAnimatorStateInfo(1).IsName("Idle") && !m_Animator.IsInTransition(1))
        {
            return;
        }
        if (m_DragLayerWeight != 1.0f)
        {
            m_DragLayerWeight = Mathf.MoveTowards(m_DragLayerWeight, 1.0f, Time.deltaTime * 5.0f);
            m_Animator.SetLayerWeight(3, m_DragLayerWeight);
        }
        int touchID = App._Instance.m_Inputs.GetDraggID(gameObject);
        // Reads touch input only, using the touch index registered for this object; a mouse drag
        // has no such touch.
        Vector2 delta = Input.GetTouch(touchID).deltaPosition;
        float valueX = Mathf.Clamp(delta.x * 1.5f, -1.0f, 1.0f);
        float valueY = Mathf.Clamp(delta.y * 1.5f, -1.0f, 1.0f);
        AddDragSpeed(valueX, ref m_HorizontalValues);
        AddDragSpeed(valueY, ref m_VertivalValues);

        m_AnimationDragPower.x = Mathf.MoveTowards(m_AnimationDragPower.x, GetAvarageDragPower(ref m_HorizontalValues), Time.deltaTime * (Mathf.Abs(valueX) <= 0.3f ? 2 : 5));
        m_AnimationDragPower.y = Mathf.MoveTowards(m_AnimationDragPower.y, GetAvarageDragPower(ref m_VertivalValues), Time.deltaTime * (Mathf.Abs(valueY) <= 0.3f ? 2 : 5));

        m_Animator.SetFloat("DragPowerHorizontal", m_AnimationDragPower.x);
        m_Animator.SetFloat("DragPowerVertical", m_AnimationDragPower.y);
    }

    private void SetParentForChildren()
    {
        // Every CharacterTrigger below the character, including the arm and body triggers, gets
        // this character as its parent.
        CharacterTrigger[] triggers = GetComponentsInChildren<CharacterTrigger>();
        for (int i = 0; i < triggers.Length; i++)
        {
            triggers[i].m_Parent = this;
        }
    }

    /// <summary>
    /// The tween starts at the character, 0.1 closer along -z, and is raised to the floor line plus
    /// 0.2 when the character is below the floor's y. Over 0.2 s it moves to the item's current
    /// position plus the offset.
    /// </summary>
    private void TweenClothesDown(GameObject g, Vector3 offset)
    {
        Vector3 start = transform.position - Vector3.forward * 0.1f;
        if (transform.position.y < App._Instance.m_Camera.m_FloorRects[m_Floor].y)
        {
            start.y = App._Instance.m_Camera.m_FloorRects[m_Floor].y + 0.2f;
        }
        TweenPosition.Begin(g, 0.2f, start, g.transform.position + offset);
    }

    /// <summary>
    /// Unhooks the up event tied to this character, hands the item to the floor container, shows it
    /// and drops it with a tween before clearing the reference.
    /// </summary>
    private void RemoveLower()
    {
        m_LowerPart.GetComponent<InteractableObject>().RemoveEvent(ActionType.Up, gameObject);
        m_LowerPart.GetComponent<OrderedObject>().m_Floor = m_Floor;
        m_LowerPart.SetActive(true);
        m_LowerPart.transform.SetParent(App._Instance.m_Camera.m_FloorObjects[m_Floor].transform);
        m_LowerPart.GetComponent<ClothesSnapper>().EnablePackedObject(true);
        TweenClothesDown(m_LowerPart, new Vector3(0, 0.3f, 0));
        m_LowerPart = null;
    }

    private void RemoveUpper()
    {
        m_UpperPart.GetComponent<OrderedObject>().m_Floor = m_Floor;
        m_UpperPart.GetComponent<InteractableObject>().RemoveEvent(ActionType.Up, gameObject);
        m_UpperPart.SetActive(true);
        m_UpperPart.transform.SetParent(App._Instance.m_Camera.m_FloorObjects[m_Floor].transform);
        m_UpperPart.GetComponent<ClothesSnapper>().EnablePackedObject(true);
        TweenClothesDown(m_UpperPart, new Vector3(0, 0.3f, 0));
        m_UpperPart = null;
    }

    /// <summary>
    /// A worn item is parented to the character and kept inactive; IndexOf gives -1 if the
    /// parameter is not in the clothes list.
    /// </summary>
    private void ApplyLower(Transform c, ClothesParameter cp)
    {
        m_LowerPart = c.gameObject;
        m_LowerPart.transform.SetParent(transform);
        m_LowerPart.transform.localPosition = Vector3.zero + new Vector3(0, 0.1f, 0);
        m_LowerPart.SetActive(false);
        m_ClothesLowerID = App._Instance.m_Clothes.m_Clothes.IndexOf(cp);
    }

    private void ApplyUpper(Transform c, ClothesParameter cp)
    {
        m_UpperPart = c.gameObject;
        m_UpperPart.transform.SetParent(transform);
        m_UpperPart.transform.localPosition = Vector3.zero + new Vector3(0, 0.1f, 0);
        m_UpperPart.SetActive(false);
        m_ClothesUpperID = App._Instance.m_Clothes.m_Clothes.IndexOf(cp);
    }

    /// <summary>
    /// Full-body items live in the upper slot. Example: with a full-body item worn, adding a lower
    /// item drops no lower part, then drops the full-body item, resets clothes, clears the flag and
    /// stores the lower item. The final call applies the new item's visuals after the slots change.
    /// </summary>
    public void ApplyClothes(Transform c, ClothesParameter cp)
    {
        if (cp.m_BodyPart == BodyPart.Lower)
        {
            if (m_LowerPart != null)
            {
                RemoveLower();
            }
            if (m_HasFullBody)
            {
                if (m_UpperPart != null)
                {
                    RemoveUpper();
                }
                App._Instance.m_Clothes.ResetClothes(this);
                m_HasFullBody = false;
            }
            ApplyLower(c, cp);
        }
        else if (cp.m_BodyPart == BodyPart.Upper)
        {
            if (m_UpperPart != null)
            {
                RemoveUpper();
            }
            if (m_HasFullBody)
            {
                App._Instance.m_Clothes.ResetClothes(this);
                m_HasFullBody = false;
            }
            ApplyUpper(c, cp);

        }
        else if (cp.m_BodyPart == BodyPart.Full)
        {
            if (m_UpperPart != null)
            {
                RemoveUpper();
            }
            if (m_LowerPart != null)
            {
                RemoveLower();
            }

            m_HasFullBody = true;
            ApplyUpper(c, cp);
        }
        App._Instance.m_Clothes.ApplyClothes(this, cp);
    }

    /// <summary>
    /// Lower items never touch logos. Otherwise the previous logo is hidden first, and a new one is
    /// shown only if the item allows logos and index is not -1.
    /// </summary>
    public void ApplyLogo(ClothesParameter cp, int index = -1)
    {
        if (cp.m_BodyPart == BodyPart.Lower)
        {
            return;
        }
        if (m_LastLogosID != -1)
        {
            m_Logos.transform.GetChild(m_LastLogosID).gameObject.SetActive(false);
        }
        if (!cp.m_CanAddLogo)
        {
            return;
        }
        if (index == -1)
        {
            return;
        }
        m_Logos.transform.GetChild(index).gameObject.SetActive(true);
        m_LastLogosID = index;
    }

    /// <summary>
    /// Stopping means destroying the one-shot audio object; IsPlayingSound just checks that this
    /// object still exists.
    /// </summary>
    public void StopSound()
    {
        if (m_AudioSource != null)
        {
            GameObject.Destroy(m_AudioSource);
        }
    }

    public bool IsPlayingSound()
    {
        return m_AudioSource != null;
    }

    public void PlayFacialExpression(ExpressionType type, Color c = default(Color))
    {
        StartCoroutine(DelayedExpression(type, c));
    }


    /// <summary>
    /// Same as DelayedExpression without the 0.3 s delay; m_EmotionSound is indexed by the enum's
    /// integer value, so it needs an entry for each value used. A null clip resets the emotion
    /// after 0 s.
    /// </summary>
    public void PlayFacialExpressionFast(ExpressionType type, Color c = default(Color))
    {
        StopSound();
        m_CurrentEmotion = type;
        if (type != ExpressionType.Neutral)
        {
            AudioClip clip = m_EmotionSound[(int)type].GetSound();
            m_AudioSource = App._Instance.m_Sounds.CreateAudioShot(clip);

            StartCoroutine(ResetExpressionState(clip != null ? clip.length : 0.0f));
        }
        m_EmotionsPlayer.Play(type.ToString());

        if (type == ExpressionType.Eat)
        {
            StartCoroutine(EatParticles(c));
        }
    }

    public void JumpSound(int index)
    {
        // Picks one of the two trampoline sounds with even odds.
        if (Random.value > 0.5f)
        {
            App._Instance.m_Sounds.PlayOneShot(SoundType.Trampoline);
        }
        else
        {
            App._Instance.m_Sounds.PlayOneShot(SoundType.Trampoline2);
        }
    }

    public void CloseEyesOneTime()
    {
        StartCoroutine(CloseEyesCoroutine());
    }

    /// <summary>
    /// Closes the eyes for 1.5 s, then opens them.
    /// </summary>
    IEnumerator CloseEyesCoroutine()
    {
        CloseEyes();
        yield return new WaitForSeconds(1.5f);
        OpenEyes();
    }

    public void CloseEyes()
    {
        transform.Find("Body1/Spine1/Spine2/Spine3/Head 1/Eyes").GetComponent<Animator>().SetBool("Close", true);
    }

    public void OpenEyes()
    {
        transform.Find("Body1/Spine1/Spine2/Spine3/Head 1/Eyes").GetComponent<Animator>().SetBool("Close", false);
    }

    /// <summary>
    /// Stops the current sound at once, then applies the expression 0.3 s later; Eat turns on mouth
    /// particles and turns them off 1 s later through Invoke.
    /// </summary>
    IEnumerator DelayedExpression(ExpressionType type, Color c = default(Color))
    {
        StopSound();
        yield return new WaitForSeconds(0.3f);
        m_CurrentEmotion = type;
        if (type != ExpressionType.Neutral)
        {
            AudioClip clip = m_EmotionSound[(int)type].GetSound();
            m_AudioSource = App._Instance.m_Sounds.CreateAudioShot(clip);

            if (clip == null)
            {
                Debug.Log("no sound on " + gameObject.name + " type " + type.ToString());
            }
            StartCoroutine(ResetExpressionState(clip != null ? clip.length : 0.0f));
        }
        m_EmotionsPlayer.Play(type.ToString());

        if (type == ExpressionType.Eat)
        {
            EnableMouthParticles(c);
            Invoke("DisableMouthParticles", 1.0f);
        }
    }

    IEnumerator EatParticles(Color c)
    {
        // default(Color) is transparent black and means "keep the particle's current color".
        if (c != default(Color))
        {
            m_MouthParticle.startColor = c;
        }
        ParticleSystem.EmissionModule em = m_MouthParticle.emission;
        em.enabled = true;
        yield return new WaitForSeconds(1.0f);
        em.enabled = false;
    }

    private void EnableMouthParticles(Color c)
    {
        if (c != default(Color))
        {
            m_MouthParticle.startColor = c;
        }
        ParticleSystem.EmissionModule em = m_MouthParticle.emission;
        em.enabled = true;
    }

    private void DisableMouthParticles()
    {
        ParticleSystem.EmissionModule em = m_MouthParticle.emission;
        em.enabled = false;
    }

    /// <summary>
    /// Returns the emotion to Neutral after the sound's length, whatever emotion was set in
    /// between.
    /// </summary>
    IEnumerator ResetExpressionState(float delay)
    {
        yield return new WaitForSeconds(delay);
        m_CurrentEmotion = ExpressionType.Neutral;
    }

    /// <summary>
    /// Clears both drag windows, then each frame eases drag power toward zero at 3 per second and
    /// the layer-3 weight toward the target at 5 per second. MoveTowards returns the target exactly
    /// once within one step, so the exact-equality loop ends. After one more frame,
    /// RecalculateAnimator may disable the Animator.
    /// </summary>
    IEnumerator MoveToLayerWeight(float weight)
    {
        if (m_Animator != null)
        {
            FillDragSpeed(0.0f, ref m_HorizontalValues);
            FillDragSpeed(0.0f, ref m_VertivalValues);

            m_DragLayerWeight = m_Animator.GetLayerWeight(3);
            while (m_DragLayerWeight != weight)
            {
                m_AnimationDragPower = Vector2.MoveTowards(m_AnimationDragPower, Vector2.zero, Time.deltaTime * 3.0f);
                m_Animator.SetFloat("DragPowerHorizontal", m_AnimationDragPower.x);
                m_Animator.SetFloat("DragPowerVertical", m_AnimationDragPower.y);
                m_DragLayerWeight = Mathf.MoveTowards(m_DragLayerWeight, weight, Time.deltaTime * 5.0f);
                m_Animator.SetLayerWeight(3, m_DragLayerWeight);
                yield return null;
            }
            yield return null;
            RecalculateAnimator(false);
        }
        yield return null;
    }
}
