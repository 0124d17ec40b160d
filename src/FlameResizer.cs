/*
 * Scales child flames by a fire-strength multiplier. Logs dropped inside the trigger raise it.
 * After a grace period it decays by 0.1 each second. Each frame, the child TweenScale ranges move
 * toward their initial y values times the multiplier.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlameResizer : MonoBehaviour
{
	/// <summary>
	/// The first decay comes after 5 seconds. Later decays come every 1 second, or 3 seconds after
	/// feeding.
	/// </summary>
	private float m_Timer = 5;
	/// <summary>
	/// The multiplier starts at 0.1, below the 0.2 floor, until the first feed or decay clamps it.
	/// </summary>
	public float m_Multiplier = 0.1f;

	/// <summary>
	/// The three lists are parallel, with index i in each describing the same child tween.
	/// </summary>
	public List<float> m_InitMinValue = new List<float>();
	public List<float> m_InitMaxValue = new List<float>();
	public List<TweenScale> m_Tweens = new List<TweenScale>();

	#region Base Callbacks
	private void Start()
	{
		foreach (Transform t in transform)
		{
			TweenScale tween = t.GetComponent<TweenScale>();

			if (tween != null)
			{
				m_Tweens.Add(tween);
				// Only the y values are recorded, and the targets are uniform scales built from
				// them.
				m_InitMinValue.Add(tween.from.y);
				m_InitMaxValue.Add(tween.to.y);
			}
		}

		AppleFlamesSize();
	}

	private void Update()
	{
		if (m_Timer > 0)
		{
			m_Timer -= Time.deltaTime;
		}
		else
		{
			// DecreaseFlames resets the timer to 1, so decay happens about once a second rather
			// than every frame.
			DecreaseFlames();
		}
		AppleFlamesSize();
	}
	#endregion

	#region Collider Callbacks
	private void OnTriggerEnter2D(Collider2D c)
	{
		if (c.CompareTag("Log"))
		{
			// Releasing a log while it is over the fire feeds it. The handler is keyed by this
			// fire.
			c.GetComponent<InteractableObject>().AddEvent(ActionType.Up, gameObject, IncreaseFlames , 5);
		}
	}

	private void OnTriggerExit2D(Collider2D c)
	{
		if (c.CompareTag("Log"))
		{
			// A log removed before release no longer feeds the fire.
			c.GetComponent<InteractableObject>().RemoveEvent(ActionType.Up, gameObject);
		}
	}
	#endregion

	#region Public Functions
	/// <summary>
	/// Public function for Increasing flames if object has different behavior
	/// ex from Drag to eventLog
	/// </summary>
	public void IncreaseFlames()
	{
		m_Multiplier += 0.4f;
		// For example, 0.2 becomes 0.6, and 1.2 becomes 1.4, the clamp.
		m_Multiplier = Mathf.Clamp(m_Multiplier, 0.2f, 1.4f);
		m_Timer = 3;
	}

	/// <summary>
	/// Decreases the flames.
	/// </summary>
	public void DecreaseFlames()
	{
		m_Multiplier -= 0.1f;
		// The cap here is 1.3, so the first decay from 1.4 gives 1.3.
		m_Multiplier = Mathf.Clamp(m_Multiplier, 0.2f, 1.3f);
		m_Timer = 1;
	}
	#endregion

	#region Private Functions
	/// <summary>
	/// Resizing Flames Depend on Fire
	/// </summary>
	private void AppleFlamesSize()
	{
		for (int i = 0; i < m_Tweens.Count; i++)
		{
			// MoveTowards moves each value by at most deltaTime per frame. With an initial y of 2
			// and a multiplier of 0.5, `from` eases toward (1,1,1) at up to one unit a second.
			m_Tweens[i].from = Vector3.MoveTowards(m_Tweens[i].from, Vector3.one * m_InitMinValue[i] * m_Multiplier, Time.deltaTime);
			m_Tweens[i].to = Vector3.MoveTowards(m_Tweens[i].to, Vector3.one * m_InitMaxValue[i] * m_Multiplier, Time.deltaTime);
		}
	} 
	#endregion
}
