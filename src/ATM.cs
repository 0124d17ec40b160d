/*
 * Turns each click into a timed note dispense. The coroutine plays a sound and fills the text with
 * asterisks, then clones the hidden "Money" template and keeps at most six clones alive. Once the
 * eighth note has been made, the next click shows "STOP" instead and starts a block of drawDelay
 * seconds. The first click after the block ends dispenses again. isPlaying stays set for the whole
 * coroutine, so clicks during an animation are ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ATM : InteractableObject
{
    public SoundType m_Sound;
    /// <summary>
    /// Oldest clone first; CreateMoney trims this list from the front.
    /// </summary>
    public List<GameObject> m_CreatedMoney = new List<GameObject>();
    public float noteDelay = 1.1f;
    /// <summary>
    /// Seconds the machine refuses notes after it shows "STOP".
    /// </summary>
    public float drawDelay = 120f;

    private TextMesh m_Text;
    public GameObject m_MoneyReference;

    private int moneyMade = 0;
    private float blockTime = 0;
    private bool blocked = false;
    private bool isPlaying = false;

    protected override void Start ()
    {
        m_MoneyReference = transform.Find("Money").gameObject;
        m_Text = transform.Find("Text").GetComponent<TextMesh>();
    }
	
	public override void ActionClick (Vector3 mousePosition)
    {
        if (!isPlaying)
            StartCoroutine(AnimateMoney());
    }

    void CreateMoney()
    {
        GameObject money = Instantiate(m_MoneyReference, m_MoneyReference.transform.position, m_MoneyReference.transform.rotation);
        money.SetActive(true);
        // Gives each clone a back-reference to this ATM.
        money.GetComponent<MoneyMountOnly>().atmRef = this;
        m_CreatedMoney.Add(money);

        moneyMade++;

        // When a seventh clone is added, the one at index 0 is removed and destroyed, so six
        // remain.
        if(m_CreatedMoney.Count > 6)
        {
            GameObject toDelete = m_CreatedMoney[0];
            m_CreatedMoney.RemoveAt(0);
            Destroy(toDelete);
        }
    }

    IEnumerator AnimateMoney()
    {
        isPlaying = true;

        App._Instance.m_Sounds.PlayOneShot(m_Sound);

        m_Text.text = "*";
        yield return new WaitForSeconds(0.2f);
        m_Text.text = "**";
        yield return new WaitForSeconds(0.2f);
        m_Text.text = "***";
        yield return new WaitForSeconds(0.2f);
        m_Text.text = "****";
        yield return new WaitForSeconds(noteDelay);

        // moneyMade only grows in CreateMoney. Counts 0 to 7 dispense; at 8 this fails, and the
        // count stays at 8 until a note is made after the block expires, which moves it to 9.
        if (moneyMade == 0 || moneyMade % 8 != 0)
        {
            CreateMoney();
        }
        else
        {
            // Still inside the block window, so the machine only repeats "STOP".
            if (blocked && Time.time < (blockTime + drawDelay))
            {
                m_Text.fontSize = 20;
                m_Text.text = "STOP";
            }
            else
            {
                if (blocked && Time.time >= (blockTime + drawDelay))
                {
                    blocked = false;
                    blockTime = 0f;
                    CreateMoney();
                }
                else
                {
                    // First arrival at a multiple of eight: show "STOP" and start the block timer.
                    m_Text.fontSize = 20;
                    m_Text.text = "STOP";
                    blocked = true;
                    blockTime = Time.time;
                }
            }
        }

        // Holds the result for one second, then restores font size 35 after the "STOP" shrink to
        // 20.
        yield return new WaitForSeconds(1f);

        m_Text.text = string.Empty;
        m_Text.fontSize = 35;

        isPlaying = false;
yield break;
    }
}
