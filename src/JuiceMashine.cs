/*
 * Turns food dropped into its trigger into juice. A released fruit is scaled and tweened to an
 * entry point, then into the machine, and is destroyed. A coroutine then animates the machine,
 * sprays particles in the fruit's colour and fills any glass below the spout. m_Color is shared
 * state set by the latest coloured food to enter the trigger, and it is read only when the juice
 * is made.
 */
using System.Collections;
using UnityEngine;

public class JuiceMashine : InteractableObject
{
    private Transform m_InMashinePosition;
    private Transform m_PreInMashinePosition;
    private ParticleSystem m_Particle;
    public LayerMask m_MaskWater;
    public SoundType m_SoundWork;
    public SoundType m_SoundRun;
    private Color m_Color;
    private Animator m_Animator;

    protected override void Start()
    {
        base.Start();
        m_Particle = transform.Find("Particle").GetComponent<ParticleSystem>();
        m_PreInMashinePosition = transform.Find("MovePosition");
        m_InMashinePosition = transform.Find("MovePosition2");
        m_Animator = transform.Find("Pivot").GetComponent<Animator>();
        // The animator and particle emission start off and are switched on only by clicks or juice
        // making.
        m_Animator.enabled = false;
        var emission = m_Particle.emission;
        emission.enabled = false;
    }

    public override void ActionClick(Vector3 mousePosition)
    {
        App._Instance.m_Sounds.PlayOneShot(m_SoundWork);
        m_Animator.enabled = true;
        // A click plays one second of the work animation.
        Invoke("StopAnimator", 1f);
        base.ActionClick(mousePosition);
    }

    void StopAnimator()
    { 
        m_Animator.enabled = false;
    }

    void OnTriggerEnter2D(Collider2D c)
    {
        GravityObject go = c.GetComponent<GravityObject>();
        if(go == null)
        {
            return;
        }
        if (go.CompareTag("Fruit") || go.CompareTag("Food") || go.CompareTag("FoodExchangable"))
        {
            if(go.GetComponent<ObjectColor>())
            {
                m_Color = go.GetComponent<ObjectColor>().m_Color;
            }
            
            // The machine reacts only when the item is released over it; leaving the trigger
            // removes this handler, so dropping it elsewhere does nothing.
            go.AddEvent(ActionType.Up, gameObject, delegate () {
                go.EnableGravity(false);
                PreMoveToMashine(go.gameObject);

            },1f);   
        }
    }

    void OnTriggerExit2D(Collider2D c)
    {
        GravityObject go = c.GetComponent<GravityObject>();
        if(go == null)
        {
            return;
        }
        if (go.CompareTag("Fruit") || go.CompareTag("Food") || go.CompareTag("FoodExchangable"))
        {
            go.RemoveEvent(ActionType.Up, gameObject);
        }
    }

    private void PreMoveToMashine(GameObject g)
    {
        UITweener.OnFinished dl = delegate () {MoveToMashine(g);};
        TweenScale.Begin(g,0.4f,Vector3.one * 0.6f);
        TweenPosition.Begin(g,0.4f,m_PreInMashinePosition.position,g.transform.position,dl,UITweener.Method.EaseInOut);

    }
    private void MoveToMashine(GameObject g)
    {
        UITweener.OnFinished dl = delegate () 
        {
            // The coroutine runs on the machine, so destroying the fruit does not stop it.
            StartCoroutine(MakeJuice());
            Destroy(g);
        };
        // Moving to the inner point's depth first keeps the fruit at the machine's z while it
        // shrinks inside.
        g.transform.position = new Vector3(g.transform.position.x,g.transform.position.y,m_InMashinePosition.position.z);
        TweenScale.Begin(g,0.4f,Vector3.one * 0.1f);
        TweenPosition.Begin(g,0.4f,m_InMashinePosition.position,g.transform.position,dl,UITweener.Method.EaseInOut);
    }

    private IEnumerator MakeJuice()
    {
        m_Animator.enabled = true;
        m_Particle.startColor = m_Color;
        App._Instance.m_Sounds.PlayOneShot(m_SoundWork);
        yield return new WaitForSeconds(1f);
        m_Animator.enabled = false;
        var em = m_Particle.emission;
        em.enabled = true;
        var tempSound = App._Instance.m_Sounds.CreateAudioShot(m_SoundRun);
        // Casts 0.5 units straight down from 0.1 below the spout, against m_MaskWater, to find a
        // glass.
        RaycastHit2D hit = Physics2D.Raycast (m_Particle.transform.position + Vector3.up * -0.1f, Vector3.up * -1f,0.5f,m_MaskWater);
	     Debug.DrawRay(m_Particle.transform.position + Vector3.up * -0.1f, Vector3.up * -1f,Color.white,0.5f);
        if (hit.collider != null && hit.collider.GetComponent<FillWaterToGlass>() != null) {
            yield return StartCoroutine(EnableParticles(hit.collider.GetComponent<FillWaterToGlass>()));
           
	    }
         else
         {   
                // With no glass below, the juice still pours for one second before stopping.
                yield return new WaitForSeconds(1f);
         }
        Destroy(tempSound);
        em.enabled = false;        
    }

    private IEnumerator EnableParticles(FillWaterToGlass g)
    {
        // Each frame adds 0.02 to the glass level until the counter passes 1, so a fill takes
        // about fifty frames.
        g.SetColor(m_Particle.startColor);
        float value = 0;
        while(value <= 1f)
        {
            g.SetWaterLevel(0.02f);
            value += 0.02f;
            yield return null;
        }
    }

}
