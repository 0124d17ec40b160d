/*
 * Set as m_Instance in Start. Blitz shows the "White" child and restarts its text-color tween.
 */
using UnityEngine;

public class BlitzEffect : MonoBehaviour
{
    public static BlitzEffect m_Instance;
    private TweenTextColor m_Tween;

	void Start ()
    {
        m_Tween = transform.Find("White").GetComponent<TweenTextColor>();
        m_Instance = this;
    }

    public void Blitz()
    {
        m_Tween.gameObject.SetActive(true);
        m_Tween.Reset();
        m_Tween.enabled = true;
    }
}
