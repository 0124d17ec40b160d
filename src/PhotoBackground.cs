/*
 * Cycles a frame through five photos on click. Closing squashes the shown photo's y scale to 0
 * while the holder slides up. When the holder arrives, OpenPhoto grows the next photo and slides
 * the holder back down. m_CanTween blocks overlapping tweens, and m_Opened allows clicks only
 * while a photo is shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class PhotoBackground : InteractableObject
{
    int m_Index;
    bool m_CanTween = true;

    bool m_Opened = true;

    List<TweenScale> m_Photos = new List<TweenScale>();

    TweenLocalPosition m_Holder;

    protected override void Start()
    {
        base.Start();
        m_Holder = transform.Find("PhotoBackgroundBottom").GetComponent<TweenLocalPosition>();
        // Photo1 to Photo5 map to m_Index 0 to 4.
        for (int i = 1; i <= 5; i++)
        {
            m_Photos.Add(transform.Find("Photos/Photo" + i).GetComponent<TweenScale>());
        }
    }
    public override void ActionClick(Vector3 mousePosition)
    {
        base.ActionClick(mousePosition);
        if (m_CanTween && m_Opened)
        {
            App._Instance.m_Sounds.PlayOneShot(SoundType.PhotoBackgroundChange);
            ClosePhoto();
        }

    }

    void OpenPhoto()
    {
        if (!m_CanTween)
            return;
        m_CanTween = false;
        // Photo1 opens smaller, to (0.7, 0.74, 0.7), than the others, which open to (1.2, 1.2, 1).
        m_Photos[m_Index].to = m_Index == 0 ? new Vector3(0.7f, 0.74f, 0.7f) : new Vector3(1.2f, 1.2f, 1);
        m_Photos[m_Index].from = new Vector3(1, 0, 1);
        m_Photos[m_Index].onFinished = delegate()
        {
            m_CanTween = true;
            m_Photos[m_Index].onFinished = null;
        };
        m_Photos[m_Index].Reset();
        m_Photos[m_Index].enabled = true;
        m_Photos[m_Index].gameObject.SetActive(true);

        m_Opened = true;
        m_Holder.from = new Vector3(0, -0.355f, 0.15f);
        m_Holder.to = new Vector3(0, -2.68f, 0.15f);
        m_Holder.Reset();
        m_Holder.enabled = true;
    }

    void ClosePhoto()
    {
        if (!m_CanTween)
            return;
        m_CanTween = false;
        m_Photos[m_Index].from = Vector3.one;
        m_Photos[m_Index].to = new Vector3(1, 0, 1);
        // Captured because m_Index advances below, before the tween ends.
        int curIndex = m_Index;
        m_Photos[m_Index].onFinished = delegate()
        {
            m_Photos[curIndex].gameObject.SetActive(false);
            m_CanTween = true;
            m_Photos[m_Index].onFinished = null;
        };
        m_Photos[m_Index].Reset();
        m_Photos[m_Index].enabled = true;
        // Wraps after 4 back to 0, reopening Photo1.
        m_Index = (m_Index + 1) % 5;
        m_Opened = false;
        m_Holder.to = new Vector3(0, -0.355f, 0.15f);
        m_Holder.from = new Vector3(0, -2.68f, 0.15f);
        // OpenPhoto runs only if the closing photo's tween has already set m_CanTween back to
        // true.
        m_Holder.onFinished = delegate()
        {
            OpenPhoto();
            m_Holder.onFinished = null;
        };
        m_Holder.Reset();
        m_Holder.enabled = true;
    }
}
