/*
 * Drives a cash register together with its CashDrawer. A click opens or closes the drawer and
 * plays a sound. A priced item entering the trigger has its price shown on the register. If that
 * item is being held and the register has been enabled for more than half a second, a light
 * flashes and the register beeps.
 */
using UnityEngine;
using System;

public class Cash : InteractableObject
{
    float m_TimeEnabled;
    Transform m_TriggerLight;
    public CashDrawer m_CashDrawer;
    bool m_IsOpened;

    System.Random m_Random;
    Vector3 m_OpenedPosition;
    Vector3 m_ClosedPosition;
    TweenLocalPosition m_DrawerTween;
    TextMesh m_Text;

    protected override void Start()
    {
        // Back-link that lets the drawer forward its clicks here.
        m_CashDrawer.m_Cash = this;
        m_DrawerTween = m_CashDrawer.GetComponent<TweenLocalPosition>();
        m_Text = base.transform.Find("Text").GetComponent<TextMesh>();
        // Reads the closed and open drawer positions from the tween's configured endpoints before
        // ToggleDrawer overwrites them.
        m_ClosedPosition = m_DrawerTween.from;
        m_OpenedPosition = m_DrawerTween.to;

        m_TriggerLight = base.transform.Find("Light");

        base.Start();
    }

    public override void ActionClick(Vector3 mousePosition)
    {
        m_IsOpened = !m_IsOpened;
        // Keeps the drawer's own flag in step, because the drawer only accepts money while it is
        // open.
        m_CashDrawer.m_IsOpened = m_IsOpened;

        ToggleDrawer(m_IsOpened);

        if(m_IsOpened)
        {
            App._Instance.m_Sounds.PlayOneShot(SoundType.CashOpen);
        }
        else
        {
            App._Instance.m_Sounds.PlayOneShot(SoundType.CashClose);
        }

        base.ActionClick(mousePosition);
    }

    void ToggleDrawer(bool open)
    {
        m_DrawerTween.from = !open ? m_OpenedPosition : m_ClosedPosition;
        m_DrawerTween.to = !open ? m_ClosedPosition : m_OpenedPosition;
        m_DrawerTween.Reset();

        m_DrawerTween.enabled = true;
    }

    void OnTriggerEnter2D(Collider2D c)
    {
        if(c.GetComponent<GravityObject>())
        {
            if(!c.GetComponent<PriceObject>())
                return;

            // The price text updates for any priced item that enters, even when no beep follows.
            m_Text.text = c.GetComponent<PriceObject>().m_Price.ToString();

            // Within 0.5 seconds of OnEnable, and for items that are not held (m_Pressed false),
            // the price changes without a light or sound.
            if (m_TriggerLight != null && Time.time - m_TimeEnabled > 0.5f)
            {
                if(!c.GetComponent<InteractableObject>().m_Pressed)
                    return;

                TweenScale ts = m_TriggerLight.GetComponent<TweenScale>();
                // The light hides itself once its scale tween finishes.
                ts.onFinished = delegate()
                {
                    ts.gameObject.SetActive( false );
                };
                ts.Reset();
                ts.gameObject.SetActive(true);

                App._Instance.m_Sounds.PlayOneShot(SoundType.CashBeep);
            }
        }
    }

    void OnEnable()
    {
        m_TimeEnabled = Time.time;
    }
}
