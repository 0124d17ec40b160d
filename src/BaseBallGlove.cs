/*
 * Glove variant of ArmsUpMount. It mirrors on "LeftArm3 1" whatever m_UseMirroring says, and
 * negates z rotation on other arms. This override does not call EnableColliders.
 */
using UnityEngine;

public class BaseBallGlove : ArmsUpMount
{
    public override void ApplyMountVisual(CharacterTrigger ct)
    {
        if (ct.name == "LeftArm3 1")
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
            // Other arms flip z rotation, y scale, and y and z position.
            transform.localEulerAngles = new Vector3(m_Rotation.x, m_Rotation.y, m_Rotation.z * -1f);
            transform.localScale = new Vector3(m_Scale.x, m_Scale.y * -1f, m_Scale.z);
            transform.localPosition = new Vector3(m_Position.x, m_Position.y * -1f, m_Position.z * -1f);
        }
    }
}
