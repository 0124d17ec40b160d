/*
 * Flips m_IsOpened on every press, tweens the rotation between zero and m_OpenRotation, and plays
 * the matching door sound.
 */
using UnityEngine;

public class ToggleDoors : InteractableObject
{
    public Vector3 m_OpenRotation;
    TweenRotation m_OpenTween;
    public bool m_IsOpened = true;

    protected override void Start()
    {
        base.Start();
        m_OpenTween = GetComponent<TweenRotation>();
    }

    public override void ActionDown(Vector3 mousePosition)
    {
        m_IsOpened = !m_IsOpened;
        ToggleDoor(m_IsOpened);
        base.ActionClick(mousePosition);
    }

    private void ToggleDoor(bool open)
    {
        // Switching to closed tweens from zero to m_OpenRotation and plays CloseDoor; switching
        // back tweens from m_OpenRotation to zero and plays OpenDoor.
        m_OpenTween.from = !open ? Vector3.zero : m_OpenRotation;
        m_OpenTween.to = !open ? m_OpenRotation : Vector3.zero;
        // Reset rewinds the tween, so each press replays it from its start value.
        m_OpenTween.Reset();
        m_OpenTween.enabled = true;

        App._Instance.m_Sounds.PlayOneShot(!open ? SoundType.Doors1 : SoundType.Doors2);
    }
}
