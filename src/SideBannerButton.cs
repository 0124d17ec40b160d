/*
 * Waits each frame until the SideBanner sets m_IsCreated, then builds one sign per banner entry,
 * stacks them vertically and disables itself so this runs once. The collider and background are
 * sized to the stack: with 3 signs the height is 2.4, the offset −0.8, and the signs sit at y 0,
 * −0.8 and −1.6.
 */
using System.Collections.Generic;
using UnityEngine;

public class SideBannerButton : MonoBehaviour
{
    public SideBanner m_Banner;
    public GameObject m_SignReference;
    
    private List<GameObject> m_Signs = new List<GameObject>();

    void Update()
    {
        if (m_Banner.m_IsCreated)
        {
            CreateButtons();
            this.enabled = false;
        }
    }

    void CreateButtons()
    {
        for (int i = 0; i < m_Banner.m_Components.Count; i++)
        {
            // A null icon ends the whole method, so no later signs, collider or background are set
            // up.
            var go = Instantiate(m_SignReference, transform);

            var icon = m_Banner.m_Components[i].m_Icon;

            if (icon == null)
            {
                Debug.Log("Icon null");
                return;
            }

            go.transform.Find("Icon").GetComponent<SpriteRenderer>().sprite = Sprite.Create(icon, new Rect(0, 0, icon.width, icon.height), new Vector2(0.5f, 0.5f));
            go.transform.Find("AppName").GetComponent<TextMesh>().text = m_Banner.m_Components[i].m_AppName;

            m_Signs.Add(go);
            
        }

        GetComponent<BoxCollider2D>().enabled = true;
        // An offset of −0.4 × (n−1) centres the box on the stack, whose signs run from 0 down to
        // −0.8 × (n−1).
        GetComponent<BoxCollider2D>().offset = new Vector2(0, -0.4f * (m_Signs.Count - 1));
        GetComponent<BoxCollider2D>().size = new Vector2(1.5f, 0.8f * m_Signs.Count);

        transform.Find("Background").GetComponent<SpriteRenderer>().size = new Vector2(1.5f, 0.8f * m_Signs.Count);
        transform.Find("Background").gameObject.SetActive(true);

        for (int i = 0; i < m_Signs.Count; i++)
        {
            m_Signs[i].transform.localPosition = new Vector3(-0.05f, -0.8f * i, 0);
            m_Signs[i].SetActive(true);
        }
    }

}
