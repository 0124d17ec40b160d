/*
 * Each click toggles a disco light: its rotation, material color and child rays flip together,
 * followed by a sound for the new state.
 */
using UnityEngine;

public class DiscoBallClick : InteractableObject {

    public Color	    m_EnabledColor;
    public Color	    m_DisabledColor;

	private bool		m_Enabled;

	public GameObject	m_Light;

	protected override void Start()
	{
	    // Start sets the flag true and then flips it once silently, so the ball starts off and its
	    // Rotate component is toggled from its scene state.
	    m_Enabled = true;
        base.Start();
	    ToggleSound(false);
	}

	public override void ActionClick(Vector3 mousePosition)
	{
		base.ActionClick(mousePosition);

		ToggleSound(true);
	}

	private void ToggleSound(bool withsound)
	{
		m_Enabled = !m_Enabled;
		m_Light.GetComponent<Rotate>().enabled=!m_Light.GetComponent<Rotate>().enabled;
		m_Light.GetComponent<MeshRenderer>().material.color = !m_Enabled ? m_DisabledColor : m_EnabledColor;
		foreach(Transform rays in m_Light.transform)
			rays.gameObject.SetActive(m_Enabled);

		if (!withsound)
		{
			return;
		}

		App._Instance.m_Sounds.PlayOneShot(!m_Enabled ? SoundType.DiscoOff : SoundType.DiscoOn);
	}
}
