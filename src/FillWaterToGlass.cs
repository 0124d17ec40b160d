/*
 * Base class for draggable containers that pour liquid into another container. A trigger enter
 * records the target. While the source is held, each frame checks whether the pair is close. When
 * they first come close, the source tilts toward the target, starts the water sound and calls the
 * target's StartPour. After that, each frame moves level from source to target. Releasing the
 * source, or the target leaving its trigger, undoes the tilt, sound and pour. Subclasses supply
 * the visuals through the virtual hooks.
 */
using UnityEngine;

public class FillWaterToGlass : InteractableObject
{
	/// <summary>
	/// The fill level, kept between 0 and 1 by SetWaterLevel.
	/// </summary>
	public float m_Value;
	private GameObject m_Source;
	public Material m_Material;

	/// <summary>
	/// The container currently being poured into. It is set only on trigger enter and cleared on
	/// trigger exit.
	/// </summary>
	public FillWaterToGlass m_Glass;
	public bool m_Entered;
	/// <summary>
	/// This latch is true once a pour has begun in range. It lets the start actions run once and
	/// the stop actions run once when the pair moves apart.
	/// </summary>
	public bool m_Distance;
	/// <summary>
	/// Counts seconds of continued trigger overlap between repeated enter checks.
	/// </summary>
	private float m_ColliderTimer;
	public bool m_CanRecieveWater;
	public bool m_CanGiveWater;

	#region Callbacks

	protected override void Start()
	{
		base.Start();
		FindMaterial();
	}

	public override void ActionStay(Vector3 mousePosition)
	{
		base.ActionStay(mousePosition);

		if (!m_Entered)
		{
			return;
		}

		if (m_Glass == null)
		{
			return;
		}

		// The `== false` test uses Unity's object-to-bool conversion, so it is true when the
		// target has no FillableMouth. A source without m_CanGiveWater can still feed a mouth.
		if (!m_CanGiveWater && m_Glass.GetComponent<FillableMouth>() == false)
		{
			return;
		}

		if (!m_Glass.m_CanRecieveWater)
		{
			return;
		}

		// Close means the target is within 0.5 units, in x and y, of a point 0.1 above this
		// source.
		if (IsCloseEnough())
		{
			// This is true only on the first in-range frame of a pour.
			if (IsCloseTrigger())
			{
				PlayWaterSound(true);
				RotateToTarget();
				m_Glass.StartPour();
			}

			if (m_Material != null)
			{
				if (m_Glass.m_Value < 1)
				{
					m_Glass.SetColor(m_Material.color);
				}
			}

			// The transfer is deltaTime per frame in both directions. At 60 fps that is about
			// 0.0167 a frame, so a full source empties in about one second.
			if (m_Glass.m_Value < 1 && m_Value > 0)
			{
				m_Glass.SetWaterLevel(Time.deltaTime);
				SetWaterLevel(Time.deltaTime * -1);
			}
			else
			{
				// This branch runs each frame while the target is full or the source is empty.
				// Because of that, EndPour is called repeatedly.
				m_Glass.EndPour();
				RotateToIdle();
				PlayWaterSound(false);
			}
		}
		else if (m_Distance)
		{
			// The pair has moved apart after a pour started, so the pour is stopped once and the
			// latch is reset.
			m_Glass.EndPour();
			m_Distance = false;
			RotateToIdle();
			PlayWaterSound(false);
		}
	}

	public override void ActionUp(Vector3 mousePosition)
	{
		// The target is kept after release, so a later grab can resume pouring without a new
		// trigger enter.
		if (m_Glass != null)
		{
			m_Glass.EndPour();
		}
		base.ActionUp(mousePosition);
		PlayWaterSound(false);
		m_Distance = false;
		RotateToIdle();
	}

	private void OnTriggerEnter2D(Collider2D c)
	{
		// Both this check and the FillableMouth check are made on the entering collider.
		if (!m_CanGiveWater && c.GetComponent<FillableMouth>() == false)
		{
			return;
		}

		FillWaterToGlass _glass = c.GetComponent<FillWaterToGlass>();
		// Only the first container entered is kept until it exits.
		if (_glass != null && !m_Entered)
		{
			m_Glass = _glass;
			m_Entered = true;
		}
	}

	private void OnTriggerStay2D(Collider2D c)
	{
		// About once a second, an ongoing overlap is treated as a new enter. This picks up a
		// container that was cleared by an exit while it still overlapped.
		if (m_ColliderTimer > 1)
		{
			OnTriggerEnter2D(c);
			m_ColliderTimer = 0;
		}
		else
		{
			m_ColliderTimer += Time.deltaTime;
		}
	}

	private void OnTriggerExit2D(Collider2D c)
	{
		// Exits are ignored unless this source is held and has a target.
		if (!m_Pressed)
		{
			return;
		}

		if (!m_Entered)
		{
			return;
		}

		FillWaterToGlass _glass = c.GetComponent<FillWaterToGlass>();
		if (_glass && _glass == m_Glass)
		{
			// The tilt is undone here without the mount check that RotateToIdle makes.
			TweenRotation.Begin(gameObject, 0.2f, Vector3.zero);
			PlayWaterSound(false);
			m_Glass.EndPour();
			m_Glass = null;
			m_Entered = false;
			m_Distance = false;
		}
	}

	#endregion

	#region Public Functions
	/// <summary>
	/// These are hooks for targets to react when water starts or stops arriving.
	/// </summary>
	public virtual void StartPour()
	{

	}

	public virtual void EndPour()
	{

	}
	#endregion

	#region Private Functions
	/// <summary>
	/// At most one water sound object is created per pour, and stopping destroys it.
	/// </summary>
	private void PlayWaterSound(bool value)
	{
		if (value)
		{
			if (m_Source == null)
			{
				m_Source = App._Instance.m_Sounds.CreateAudioShot(SoundType.Water);
			}
		}
		else
		{
			if (m_Source != null)
			{
				Destroy(m_Source);
			}
		}
	}

	#endregion

	#region Virtual Functions
	/// <summary>
	/// This runs from Start and lets subclasses cache the material they tint.
	/// </summary>
	protected virtual void FindMaterial()
	{

	}

	public virtual void SetWaterLevel(float value)
	{
		m_Value += value;
		// Clamping keeps the level between 0 and 1, so overshooting steps stop at the ends.
		m_Value = Mathf.Clamp01(m_Value);
	}

	public virtual void SetColor(Color c)
	{

	}
	#endregion

	#region InLine Functions
	private bool IsCloseEnough()
	{
		return Vector2.Distance(m_Glass.transform.position, transform.position + Vector3.up * 0.1f) < 0.5f;
	}

	private bool IsCloseTrigger()
	{
		if (!m_Distance)
		{
			m_Distance = true;
			return true;
		}
		return false;
	}

	private void RotateToTarget()
	{
		//Rotate to the source target
		Vector3 rotation = (m_Glass.transform.position.x <= transform.position.x) ? new Vector3(0, 0, 30) : new Vector3(0, 0, -30);
		// The source tilts 30° one way when the target is left of it or directly below, and 30°
		// the other way otherwise.
		TweenRotation.Begin(gameObject, 0.2f, rotation);
	}

	private void RotateToIdle()
	{
		// A mounted container keeps its current rotation.
		if (GetComponent<MountRefactor>() != null)
		{
			if (GetComponent<MountRefactor>().m_IsMounted)
			{
				return;
			}
		}

		TweenRotation.Begin(gameObject, 0.2f, Vector3.zero);
	}
	#endregion
}
