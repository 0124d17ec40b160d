/*
 * Each click slides a drawer between its starting local position and m_OpenPosition, toggles a
 * HoldParent child, and plays the open or close sound.
 */
using UnityEngine;

public class Drawer : InteractableObject
{
	public AudioClip		m_OpenSound;
	public AudioClip		m_CloseSound;

	private AudioSource		m_Source;

	[HideInInspector]
	public bool				m_IsOpened = false;

	public Vector3			m_OpenPosition;
	private Vector3			m_StartPosition;

	private TweenLocalPosition m_DrawerTween;

	protected override void Start()
	{
		base.Start ();

		m_DrawerTween = GetComponent<TweenLocalPosition>();
		// The position at Start is taken as the closed position.
		m_StartPosition = transform.localPosition;
		m_Source = GetComponent<AudioSource>();
	}

	public override void ActionClick(Vector3 mousePosition)
	{
		m_IsOpened = !m_IsOpened;
		ToggleDrawer(m_IsOpened);
		base.ActionClick(mousePosition);
		m_Source.clip = !m_IsOpened ? m_CloseSound : m_OpenSound;
		m_Source.Play();
	}

	private void ToggleDrawer(bool open)
	{
		m_DrawerTween.from = !open ? m_OpenPosition : m_StartPosition;
		m_DrawerTween.to = !open ? m_StartPosition : m_OpenPosition;

		if(!open)
		{
			// Closing hides the held contents only after the slide ends, and the callback clears
			// itself so a later opening tween won't hide them.
			m_DrawerTween.onFinished = delegate()
			{
				transform.Find("HoldParent").gameObject.SetActive(false);
				m_DrawerTween.onFinished = null;
			};
		}
		else
		{
			transform.Find("HoldParent").gameObject.SetActive(true);
			m_DrawerTween.onFinished = null;
		}

		m_DrawerTween.Reset();
		m_DrawerTween.enabled = true;
	}
}
