/*
 * Runs a coffee machine button. Pressing moves it in, releasing moves it back, and a click plays
 * the machine animation. After 1.5 seconds it fills any fillable glass found below the spout. It
 * then clones a hidden cup template, which slides out under the machine. When its tween ends, the
 * cup is filled over about a hundred frames in m_Color before it can be dragged.
 */
using UnityEngine;
using System.Collections;

public class CoffeBoxButton : InteractableObject {

    public Color                m_Color;
    
    private Vector3             m_OffPosition;
    public Vector3              m_OnPosition;
    private GameObject          m_CoffeCupReference;
    private ParticleSystem      m_Particle;
    public LayerMask m_MaskWater;
    
    protected override void Start () {
        m_Particle = transform.parent.Find("Particle").GetComponent<ParticleSystem>();
        var em = m_Particle.emission;
        em.enabled = false;
        m_CoffeCupReference = transform.parent.Find ("CoffeCupReference").gameObject;
        // The rest position is taken from the scene so ActionUp can return to it.
        m_OffPosition = transform.localPosition;
        base.Start ();
    }
    
    public override void ActionDown (Vector3 mousePosition) {
        base.ActionDown(mousePosition);
        transform.localPosition     = m_OnPosition;
    }
    
    public override void ActionUp (Vector3 mousePosition) {
        base.ActionUp(mousePosition);
        transform.localPosition     = m_OffPosition;
    }
    
    public override void ActionClick (Vector3 mousePosition) {
        transform.parent.GetComponent<Animation>().Play();
        App._Instance.m_Sounds.PlayOneShot(SoundType.CoffeMashine2);
        
        StartCoroutine (CreateCup());
        
        base.ActionClick(mousePosition);
    }
    
    IEnumerator CreateCup () {
        yield return new WaitForSeconds(1.5f);
        
        // Casts 0.5 units downward from just below the spout, looking only at m_MaskWater.
        var hit = Physics2D.Raycast(m_Particle.transform.position + Vector3.up * -0.1f, Vector3.up * -1f, 0.5f, m_MaskWater);
		Debug.DrawRay(m_Particle.transform.position + Vector3.up * -0.1f, Vector3.up * -1f);

		if(hit.collider != null)
		{
            FillableWater fw = hit.collider.GetComponent<FillableWater>();

            if(fw != null)
            {
                StartCoroutine(EnableParticles(hit.collider.gameObject));
                yield return 0;
            }
        }
        
        // A new cup is created even when a glass was found below the spout.
        GameObject g = Instantiate(m_CoffeCupReference, m_CoffeCupReference.transform.position, Quaternion.identity);
        g.GetComponent<InteractableObject>().AddEvent(ActionType.Down, gameObject, () => {
            // Once the player grabs the cup, it is moved under the current floor's object so it
            // stops belonging to the machine.
            g.transform.SetParent(App._Instance.m_Camera.m_FloorObjects[App._Instance.m_Camera.m_CurrentFloor].transform);
        }, 5);
        g.transform.SetParent(transform.parent);
        g.GetComponent<TweenLocalPosition>().onFinished = () => {
            StartCoroutine(EnableParticles(g));
        };
        g.SetActive (true);
    }
    
    IEnumerator EnableParticles (GameObject g) {
        yield return new WaitForSeconds(0.4f);
        var em = m_Particle.emission;
        em.enabled = true;
        FillWaterToGlass glass = g.GetComponent<FillWaterToGlass>();
        m_Particle.startColor = m_Color;
        glass.SetColor(m_Particle.startColor);
        
        float r = 0f;
        // Adds 0.01 level per frame until r passes 1, which takes about a hundred frames.
        while(r <= 1f)
        {
            glass.SetWaterLevel(0.01f);
            r += 0.01f;
            yield return 0;
        }
        
        glass.GetComponent<GravityObject>().m_CanDrag = true;
        em.enabled = false;
        App._Instance.m_Sounds.PlayOneShot(SoundType.CoffeMashine3);
    }
}
