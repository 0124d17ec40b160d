/*
 * Each click toggles the curtains between full scale and shrunk scale with a scale tween. The
 * ground collider is enabled only while shrunk. The open sound plays on shrinking and the close
 * sound on restoring.
 */
using UnityEngine;

public class Curtains : InteractableObject
{
	public AudioClip			m_OpenSound;
	public AudioClip			m_CloseSound;

	private AudioSource			m_Source;

	public bool					m_IsShrinked = false;

	private TweenScale			m_Tween;

	public Vector3				m_ShrinkedScale;
	public GameObject			m_GroundCollider;

	protected override void Start()
	{
		base.Start ();
		m_Tween = GetComponent<TweenScale>();
		m_GroundCollider.SetActive(false);
		m_Source = GetComponent<AudioSource>();
	}

	public override void ActionClick(Vector3 mousePosition)
	{
		m_IsShrinked = !m_IsShrinked;
		m_GroundCollider.SetActive(m_IsShrinked);
		ToggleScale(m_IsShrinked);
		base.ActionClick(mousePosition);
		m_Source.clip = !m_IsShrinked ? m_CloseSound : m_OpenSound;
		m_Source.Play();
	}

	private void ToggleScale(bool shrinked)
	{
		// From and to swap with the state: shrinking tweens from one to m_ShrinkedScale, and
		// restoring tweens back.
		m_Tween.from = !shrinked ? m_ShrinkedScale : Vector3.one;
		m_Tween.to = !shrinked ? Vector3.one : m_ShrinkedScale;
		m_Tween.Reset();
		m_Tween.enabled = true;
	}
}
