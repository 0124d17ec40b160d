/*
 * Toggles m_Target's active state on each click, starting from off, and plays the on or off sound
 * to match.
 */
using UnityEngine;

public class ToggleLamp : InteractableObject
{
    /// <summary>
    /// Kept separately from m_Target's state, so the first click always activates the target.
    /// </summary>
    bool m_Enabled = false;
    public GameObject m_Target;

    public override void ActionClick(Vector3 mousePosition)
    {
        base.ActionClick(mousePosition);

        m_Enabled = !m_Enabled;
        m_Target.SetActive(m_Enabled);

        if (m_Enabled)
        {
            App._Instance.m_Sounds.PlayOneShot(SoundType.LightOn);
        }
        else
        {
            App._Instance.m_Sounds.PlayOneShot(SoundType.LightOff);
        }
    }
}
