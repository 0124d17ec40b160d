/*
 * While mounted, moves the violin's Stick child onto the character's left forearm bone with the
 * configured local transform, and on reset returns it under the violin and hides it.
 */
using UnityEngine;

public class Violin : InstrumentMount
{
    private Transform m_Stick;
    public TransformStruct m_StickTransform;

    protected override void Start()
    {
        base.Start();
        m_Stick = transform.Find("Stick");
    }

    public override void ApplyMountVisual(CharacterTrigger ct)
    {
        base.ApplyMountVisual(ct);
        // Transform.Find returns null if this bone path is absent, which would move the stick to
        // the scene root.
        var leftArm3 = ct.m_Parent.transform.Find("Body1/Spine1/Spine2/Spine3/LeftArm1 1/LeftArm2 1/LeftArm3 1");
        m_Stick.SetParent(leftArm3);
        m_Stick.localPosition = m_StickTransform.m_Position;
        m_Stick.localEulerAngles = m_StickTransform.m_Rotation;
        m_Stick.localScale = m_StickTransform.m_Scale;
        m_Stick.gameObject.SetActive(true);
    }

    public override void ResetVisual(CharacterTrigger ct)
    {
        base.ResetVisual(ct);
        m_Stick.SetParent(transform);
        m_Stick.gameObject.SetActive(false);
    }
}
