/*
 * Shows m_ClickedSprite on each click. When m_DeactivateTime is positive, it returns to
 * m_IdleSprite after that many seconds; a zero or negative time keeps the clicked sprite.
 */
using System.Collections;
using UnityEngine;

public class SwitchSpriteOnClick : InteractableObject
{
    SpriteRenderer m_Renderer;

    public Sprite m_IdleSprite;
    public Sprite m_ClickedSprite;

    public float m_DeactivateTime;

    protected override void Start()
    {
        base.Start();
        m_Renderer = GetComponent<SpriteRenderer>();
    }

    public override void ActionClick(Vector3 mousePosition)
    {
        base.ActionClick(mousePosition);
        // Cancels a pending reset, so rapid clicks restart the countdown instead of reverting
        // early.
        StopAllCoroutines();
        m_Renderer.sprite = m_ClickedSprite;

        if (m_DeactivateTime <= 0)
        {
            return;
        }

        StartCoroutine(ResetSprite());
    }

    IEnumerator ResetSprite()
    {
        yield return new WaitForSeconds(m_DeactivateTime);
        m_Renderer.sprite = m_IdleSprite;
    }
}
