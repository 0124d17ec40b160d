/*
 * Keeps the stack of scoops on a cone. Init collects seven numbered child layers, each with its
 * own sprinkle children. AddIceCream then reveals those layers in order, tints each one and makes
 * the second box collider taller. An add made when five layers are showing does not stack: it
 * clones the seventh layer, animates the clone and drops it to the cone's floor, where it is
 * swapped for a fallen object. m_Count is the shared cursor that AddIceCream, AddSift, RemoveSift
 * and RemoveIceCream all read.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class IceCream : MonoBehaviour {

    bool m_Initialized;  
    /// <summary>
    /// Maps each layer object to its sprinkle children in the order they were added. The code reads
    /// entries by position with ElementAt, so position i holds the child named i+1.
    /// </summary>
    Dictionary<GameObject, List<GameObject>> m_IceCreamSift = new Dictionary<GameObject, List<GameObject>>();
    public GameObject m_FallenObject;

    /// <summary>
    /// Number of layers shown, which is also the index of the next layer to reveal.
    /// </summary>
    public int m_Count;

    BoxCollider2D m_Collider;
    Vector2 m_InitColliderSize, m_InitColliderOffset;

    public Sprite m_FallenSprite;
    public Color[] m_Colors;
    // Use this for initialization
    void Start ()
    {
        Init();

        // Uses the second BoxCollider2D on the object and leaves the first untouched, so the order
        // of the components matters.
        m_Collider = GetComponents<BoxCollider2D>()[1];
        m_InitColliderSize = new Vector2(m_Collider.size.x, m_Collider.size.y);
        m_InitColliderOffset = new Vector2(m_Collider.offset.x, m_Collider.offset.y);
    }

    public void Init()
    {
        // This guard lets both Start and IceCreamInstanceCreator call Init without adding the same
        // keys twice, which Dictionary.Add would reject with an exception.
        if (m_Initialized)
            return;
        for (int i = 0; i < 7; i++)
        {
            var sift = transform.Find((i+1).ToString()).gameObject;
            var prefabs = new List<GameObject>();
            foreach (Transform s in sift.transform) 
            {
                prefabs.Add(s.gameObject);
            }
            m_IceCreamSift.Add(sift, prefabs);
        }
        m_Initialized = true;
    }

    public bool AddIceCream(Color c)
    {
        if (m_Count >= m_IceCreamSift.Keys.Count)
            return false;
        // With five layers shown, every further add becomes an overflow scoop. m_Count stays at 5,
        // so each later add drops another scoop and never reveals the sixth or seventh layer.
        if (m_Count == 5)
        {
            // The template layer is tinted first so that the clone inherits the colour.
            m_IceCreamSift.ElementAt(6).Key.GetComponent<SpriteRenderer>().color = c;
            var fall = Instantiate(m_IceCreamSift.ElementAt(6).Key);
            fall.transform.position = m_IceCreamSift.ElementAt(6).Key.transform.position;
            fall.transform.SetParent(m_IceCreamSift.ElementAt(6).Key.transform.parent);
            fall.SetActive(true);      
            fall.GetComponent<Animation>().Play();
            StartCoroutine(AddGravity(fall));
            return true;
        }
        App._Instance.m_Sounds.PlayOneShot(SoundType.WearClothes);
        App._Instance.m_Particles.CreateParticle(ParticleType.ClothesWear, m_IceCreamSift.ElementAt(m_Count).Key.transform.position, 2);
        m_IceCreamSift.ElementAt(m_Count).Key.SetActive(true);
        m_IceCreamSift.ElementAt(m_Count).Key.GetComponent<SpriteRenderer>().color = c;        
        m_Count ++;

        // Each scoop adds 0.12 to the height and raises the centre by 0.06, which is half of that,
        // so the bottom edge stays fixed. After five scoops the collider is 0.6 taller.
        m_Collider.size = new Vector2(m_Collider.size.x, m_Collider.size.y + 0.12f);
        m_Collider.offset = new Vector2(m_Collider.offset.x, m_Collider.offset.y + 0.06f);

        return true;
    }

    public void RemoveIceCream()
    {
        // Only hides the layers. m_Count and the collider are left unchanged, so callers reset the
        // count themselves.
        for (int i = 0; i < m_Count; i++)
        {
            m_IceCreamSift.ElementAt(i).Key.SetActive(false);
        }
    }

    IEnumerator AddGravity(GameObject g)
    {      
        // Lets the clone's animation run for half a second before the fall starts.
        yield return new WaitForSeconds(0.5f);
        // Tweens the clone down to the cone's own y over 0.15 s with ease-in on the OrderedObject
        // floor. On completion, a copy of m_FallenObject named Fallen takes its place.
        TweenPositionY.Begin(g, 0.15f, g.transform.position.y, transform.position.y, 0, true, UITweener.Method.EaseIn, delegate
        {
            var go = Instantiate(m_FallenObject, g.transform.position, Quaternion.identity);
            go.SetActive(true);
            go.name = "Fallen";
            Destroy(g);
            App._Instance.m_Sounds.PlayOneShot(SoundType.WearClothes);
            App._Instance.m_Particles.CreateParticle(ParticleType.ClothesWear, g.transform.position, 2);
        }, GetComponent<OrderedObject>().m_Floor);
    }

    /// <summary>
    /// With the default colour, each sprinkle gets a random entry from m_Colors. Any other colour
    /// is applied to every sprinkle on the shown layers.
    /// </summary>
    public void AddSift(Color c = default(Color))
    {
        for (int i = 0; i < m_Count; i++)
        {
            foreach (Transform child in m_IceCreamSift.ElementAt(i).Key.transform)
            {
                child.gameObject.SetActive(true);
                var spriteRenderer = child.GetComponent<SpriteRenderer>();
                if (c == default(Color))
                {
                    spriteRenderer.color = m_Colors[UnityEngine.Random.Range(0, m_Colors.Length)];
                }
                else
                    spriteRenderer.color = c;
            }
        }   
    }

    public void RemoveSift()
    {       
        for (int i = 0; i < m_Count; i++)
        {
            foreach (Transform child in m_IceCreamSift.ElementAt(i).Key.transform)
            {
                child.gameObject.SetActive(false);
            }
        }  
    }
}
