/*
 * A draggable shaver that removes hair or a beard from a head it is held over. While it is over a
 * HatTrigger, its height relative to the trigger picks a zone: more than 0.35 above targets hair,
 * less than 0.25 above targets the beard, and the band between switches shaving off. Staying in
 * one zone for 1.2 seconds spawns hair particles, plays the facial expression and schedules
 * removeHair a second later, which hides the hair or passes the beard to its shelves. The shaving
 * flag blocks further cuts until then.
 */
using UnityEngine;

public class Shaver : InteractableObject
{
	public ExpressionType m_Emotion;

	AudioSource m_Audio;
	AudioSource m_AudioShave;
	ParticleSystem.EmissionModule m_Particle;
	TweenLocalPosition m_Tween;

	public GameObject postFX;

	protected override void Start()
	{
		base.Start();
		m_Audio = GetComponent<AudioSource>();
		// Needs two AudioSources: GetComponent returns the first, the motor sound played on press;
		// the second is the shaving sound, switched by enabling the component.
		m_AudioShave = GetComponents<AudioSource>()[1];
		m_Tween = transform.Find ("Shaver1").GetComponent<TweenLocalPosition>();
		m_Particle = transform.Find ("SoundParticle").GetComponent<ParticleSystem>().emission;
		// Emission starts off and is enabled only while the shaver is in a shaving zone.
		m_Particle.enabled = false;
	}

	public override void ActionDown (Vector3 mousePosition)
	{
		m_Tween.enabled = true;
		m_Audio.Play();
		base.ActionDown (mousePosition);
	}

	public override void ActionUp (Vector3 mousePosition)
	{
		m_Tween.enabled = false;
		m_Audio.Stop();
		m_Particle.enabled = false;
		m_AudioShave.enabled = false;
		base.ActionUp (mousePosition);
	}

	void OnTriggerEnter2D(Collider2D c)
	{
		if (!GetComponent<GravityObject>().m_IsDraggable)
			return;
	}

	/// <summary>
	/// shaveZone is 0 for no zone, 1 for hair and 2 for beard; shaveTime is when that zone was
	/// entered; shaving marks a pending removal; hairToHide and beardToShelve hold what removeHair acts
	/// on.
	/// </summary>
	int shaveZone;
	float shaveTime;
	bool shaving;
	GameObject hairToHide;
	GameObject beardToShelve;

	void OnTriggerStay2D(Collider2D c)
	{
		if (!GetComponent<GravityObject>().m_IsDraggable)
			return;

		if (c.GetComponent<HatTrigger>() != null && !shaving)
		{
			// For a trigger at y 1.0, the hair zone lies above 1.35 and the beard zone below 1.25.
			if (transform.position.y > c.transform.position.y + 0.35f)
			{ 
				m_Particle.enabled = true;
				m_AudioShave.enabled = true;
				
				// The timer restarts only when the zone changes, so moving from hair to beard
				// starts a new 1.2 second wait.
				if (shaveZone != 1)
				{
					shaveTime = Time.time;
					shaveZone = 1;
				}
				
				if (shaveTime + 1.2f > Time.time)
					return;
				
				Debug.Log("Kakta");
				// Each active Hair child gets particles and the expression, and hairToHide ends as
				// the last active child, which removeHair hides.
				for (int i=0; i<c.transform.Find("Hair").childCount; i++)
				{
					if (c.transform.Find("Hair").GetChild(i).gameObject.activeSelf)
					{
						
						GameObject g = Instantiate(transform.Find ("HairParticles").gameObject);
						g.transform.SetParent(c.transform);
						g.transform.localPosition = new Vector3 (0f, 0.28f, 0.1f);
						g.SetActive(true);
						hairToHide = c.transform.Find("Hair").GetChild(i).gameObject;
						shaving = true;
						Invoke("removeHair",1f);
						c.GetComponent<HatTrigger>().m_Parent.PlayFacialExpression(m_Emotion);
					}
				}
			}
			else if (transform.position.y < c.transform.position.y + 0.25f)
			{
				m_Particle.enabled = true;
				m_AudioShave.enabled = true;
				
				if (shaveZone != 2)
				{
					shaveTime = Time.time;
					shaveZone = 2;
				}
				
				if (shaveTime + 1.2f > Time.time)
					return;
				Debug.Log("Barzda");
				// Every HatTrigger on the collider is checked; those accepting beards and holding
				// a mounted object give it up.
				HatTrigger[] hatTriggers = c.GetComponents<HatTrigger>();
				
				foreach (var hatTrigger in hatTriggers)
				{
					if (hatTrigger.m_AvailableTypes.Contains(MountType.Beard) && hatTrigger.m_MountedObject != null)
					{
						GameObject g = Instantiate(transform.Find ("HairParticles").gameObject);
						g.transform.SetParent(c.transform);
						g.transform.localPosition = new Vector3 (0f, 0, 0.1f);
						g.SetActive(true);
						beardToShelve = hatTrigger.m_MountedObject.gameObject;
						hatTrigger.ReleaseObject (hatTrigger.m_MountedObject, true);
						// The beard is released first, then mirrored on X; removeHair later hands
						// it to its BeardMount's shelves.
						beardToShelve.transform.localScale = new Vector3(beardToShelve.transform.localScale.x*-1f, beardToShelve.transform.localScale.y, beardToShelve.transform.localScale.z);
						shaving = true;
						Invoke("removeHair",1f);
						
						
						c.GetComponent<HatTrigger>().m_Parent.PlayFacialExpression(m_Emotion);
					}
				}			
			}
			else
			{
				// Between 0.25 and 0.35 above the trigger the effect stops and the zone is
				// cleared, so a later zone entry waits 1.2 seconds again.
				m_Particle.enabled = false;
				m_AudioShave.enabled = false;
				shaveZone = 0;
			}
		}
	}
	
	private void OnTriggerExit2D(Collider2D c)
	{
		if (c.GetComponent<HatTrigger>() != null)
		{	
			m_Particle.enabled = false;
			m_AudioShave.enabled = false;
		}
		// Cleared for any collider that leaves, not only HatTriggers.
		shaveZone = 0;
	}
	
	/// <summary>
	/// Called by name through Invoke one second after a cut; it resets the zone and the flag, so
	/// the next cut needs a fresh 1.2 seconds in a zone.
	/// </summary>
	private void removeHair()
	{
		if (hairToHide != null) {
			hairToHide.SetActive (false);
			hairToHide = null;
		}
		if (beardToShelve != null) {
			// The beard must carry a BeardMount, whose m_Shelves.AddBeard receives it.
			beardToShelve.GetComponent<BeardMount> ().m_Shelves.AddBeard (beardToShelve);
			beardToShelve = null;
		}
		shaving = false;
		shaveZone = 0;
	}
	
}
