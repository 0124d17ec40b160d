/*
 * Makes a clickable object toggle a light. The light's first child is the ray, and the ray's
 * active state drives the light's rotation tween and the choice of sound.
 */
using UnityEngine;

public class LightsClick : InteractableObject
{
    public GameObject m_Ray;
    public GameObject m_Light;

    protected override void Start() 
    {
        base.Start();
        m_Ray = m_Light.transform.GetChild(0).gameObject;
        // This first toggle is silent and inverts whatever active state the ray was authored with.
        ToggleLight(false);
    }

    public override void ActionClick(Vector3 mousePosition)
    {
        base.ActionClick(mousePosition);
        ToggleLight(true);
    }

    private void ToggleLight(bool withsound)
    {
        m_Ray.SetActive(!m_Ray.activeSelf);
        m_Light.GetComponent<TweenRotation>().enabled = m_Ray.activeSelf;
        
        if (!withsound)
        {
            return;
        }

        // The sound is chosen after the flip, so it matches the new state.
        if (m_Ray.activeSelf)
        {
            App._Instance.m_Sounds.PlayOneShot(SoundType.Light2On);
        }
        else
        {
            App._Instance.m_Sounds.PlayOneShot(SoundType.Light2Off);
        }
    }
}
