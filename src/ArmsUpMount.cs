/*
 * Mount for arm-held items. After the base Start, inspector values can replace the initial scale
 * and rotation. On mounting, it stores the trigger and places itself with a negated y scale and
 * negated y and z position. On the trigger named "LeftArm3 1", with mirroring on, it also negates
 * x of scale and position. Colliders are disabled once it is mounted.
 */
using UnityEngine;

public class ArmsUpMount : MountRefactor
{
    public bool m_UseMirroring = true;
    public bool m_UseManualInitScale;
    public Vector3 m_ManualInitScale;
    public bool m_UseManualInitRotation;
    public Vector3 m_ManualInitRotation;

    protected override void Start()
    {
        base.Start();
        if(m_UseManualInitScale)
        {
            m_InitScale = m_ManualInitScale;
        }
        if(m_UseManualInitRotation)
        {
            m_InitRotation = m_ManualInitRotation;
        }
    }

    public override void ApplyMountVisual(CharacterTrigger ct)
    {
        // The left arm gets a full x mirror as well.
        if (ct.name == "LeftArm3 1" && m_UseMirroring)
        {
            m_Trigger = ct;
            m_IsMounted = true;
            transform.localEulerAngles = m_Rotation;
            transform.localScale = new Vector3(m_Scale.x * -1f, m_Scale.y * -1f, m_Scale.z);
            transform.localPosition = new Vector3(m_Position.x * -1f, m_Position.y * -1f, m_Position.z * -1f);
        }
        else
        {
            m_Trigger = ct;
            m_IsMounted = true;
            // Other arms keep the rotation unchanged and flip only y scale and the y and z
            // position.
            transform.localEulerAngles = new Vector3(m_Rotation.x, m_Rotation.y, m_Rotation.z);
            transform.localScale = new Vector3(m_Scale.x, m_Scale.y * -1f, m_Scale.z);
            transform.localPosition = new Vector3(m_Position.x, m_Position.y * -1f, m_Position.z * -1f);
        }
        EnableColliders(false);
    }
}
