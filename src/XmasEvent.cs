/*
 * Shows a holiday button whose number comes from a day-to-count table, and on press spawns that
 * many gifts onto the camera's current floor. Init runs from the remote-config fetch event that
 * Start subscribes to, and only shows the button when the event is enabled and today's count is
 * positive. Pressing disables and recolors the button, then a coroutine spawns the gifts one at a
 * time with short random pauses.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class XmasEvent : MonoBehaviour {
    public bool m_EventEnabled;
    public int m_GiftCount;
    public DateTime m_Today;

    public UnityEngine.UI.Button m_ButtonObject;
    public UnityEngine.UI.Text m_ButtonText;

    public Dictionary<DateTime, int> m_Dates = new Dictionary<DateTime, int>();
    public List<GameObject> m_Gifts = new List<GameObject>();
    public List<Transform> m_GiftPositions = new List<Transform>();    


    private void Start()
    {
        // Subscribing here means the count is worked out only after remote data arrives, not at
        // Start.
        InitRemoteConfigBase.m_OnDataFetched += Init;
        m_Today = DateTime.Today;
        m_Dates.Add(new DateTime(2018, 12, 24), 1);
        m_Dates.Add(new DateTime(2018, 12, 25), 2);
        m_Dates.Add(new DateTime(2018, 12, 26), 3);
        m_Dates.Add(new DateTime(2018, 12, 27), 4);
        m_Dates.Add(new DateTime(2018, 12, 28), 5);
        m_Dates.Add(new DateTime(2018, 12, 29), 6);
        m_Dates.Add(new DateTime(2018, 12, 30), 7);
        m_Dates.Add(new DateTime(2018, 12, 31), 8);
        m_Dates.Add(new DateTime(2019,  1,  1), 9);
        m_ButtonObject.onClick.AddListener(OnButtonPressed);
    }

    private void OnDestroy()
    {
        InitRemoteConfigBase.m_OnDataFetched -= Init;
    }

    public void Init(bool newRemoteConfigValues)
    {
        if (newRemoteConfigValues) m_EventEnabled = Firebase.RemoteConfig.FirebaseRemoteConfig.GetValue(InitRemoteConfigBase.XMAS).BooleanValue;
        if (m_EventEnabled)
        {
            CalculateGiftCount();
            // A count of zero, for a day outside the table, leaves the button in its current
            // state.
            if (m_GiftCount > 0) ActivateButton();
        }
    }

    public void ActivateButton()
    {
        m_ButtonObject.gameObject.SetActive(true);
        m_ButtonText.text = m_GiftCount.ToString();
    }

    public void CalculateGiftCount()
    {
        for (int i = 0; i < m_Dates.Count; i++)
        {
            // Keys are midnight values and m_Today comes from DateTime.Today, so exact equality
            // matches the whole day; days not in the table leave m_GiftCount unchanged.
            if (m_Dates.ElementAt(i).Key == m_Today)
                m_GiftCount = m_Dates.ElementAt(i).Value;
        }
        // Any January day forces 9, overriding the table.
        if (m_Today.Month == 1) m_GiftCount = 9;
    }

    public void OnButtonPressed()
    {
        StartCoroutine(SummonGifts());
        
        m_ButtonObject.interactable = false;
        m_ButtonObject.GetComponent<Image>().color = new Color(0.8f,0.431f,0.431f,1);
        m_ButtonText.color = new Color(1, 1, 1, 0.549f);
        // Shows the next count, capped at 9: a count of 3 shows 4, and a count of 9 stays 9.
        m_ButtonText.text = Mathf.Clamp(m_GiftCount+1,0,9).ToString();
    }

    public IEnumerator SummonGifts()
    {
        for (int i = 0; i < m_GiftPositions.Count; i++)
        {
            // Only the first m_GiftCount positions spawn, and m_Gifts is indexed the same way, so
            // it needs at least that many entries.
            if (i < m_GiftCount)
            {
                InstantiateGift(i);                
                yield return new WaitForSeconds(UnityEngine.Random.Range(0.2f,0.7f));
            }
        }
        yield break;
    }

    public void InstantiateGift(int index)
    {
        // The floor is read once so that the parent object and gift.m_Floor always agree.
        int floor = App._Instance.m_Camera.m_CurrentFloor;
        GameObject newGift = Instantiate(
            original: m_Gifts[index],
            parent: App._Instance.m_Camera.m_FloorObjects[floor].transform,
            position: m_GiftPositions[index].position,
            rotation: Quaternion.identity
        );

        GravityObject gift = newGift.GetComponent<GravityObject>();
        App._Instance.m_Particles.CreateParticle(ParticleType.GiftOpen, m_GiftPositions[index].position, 2);
        gift.m_Floor = floor;
        gift.ManualInit();
        // The handler clears all events after it runs, so it fires only once, and it sets the mask
        // to the single bit 256.
        gift.AddEvent(ActionType.Down, gift.gameObject, () => {
            gift.m_Mask = (1 << 8);
            gift.RemoveAllEvents();
        }, 1f);
        gift.ActionUp(Vector3.zero);
    }
}
