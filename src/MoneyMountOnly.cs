/*
 * Makes a draggable banknote that, when released over a holder, attaches to it as a child and
 * stacks there with a sound and sparkle. On release the closest target is chosen; mounting strips
 * physics and drag components, offsets the note by the holder's running count, and drops it from
 * the ATM's list of loose notes.
 */
using UnityEngine;

public class MoneyMountOnly : MountOnly
{
    public Sprite[] m_Sprites;
    public ATM atmRef;
    int m_Count = 1;
    protected override void Start()
    {
        base.Start();
        GetComponent<SpriteRenderer>().sprite = m_Sprites[Random.Range(0, m_Sprites.Length)];
    }

    public override void ActionUp(Vector3 mousePosition)
    {
        SetClosestTarget();
        if (m_CurrentMount)
        {
            GetComponent<GravityObject>().EnableGravity(false);
            this.EnableOrder(false);
            transform.SetParent(m_CurrentMount.transform);
            ApplyMountVisual();
        }

        base.ActionUp(mousePosition);
    }

    public override void ApplyMountVisual(bool withsound = true)
    {
        App._Instance.m_Sounds.PlayOneShot(SoundType.WearClothes);
        App._Instance.m_Particles.CreateParticle(ParticleType.ClothesWear, m_CurrentMount.transform.position - new Vector3(0, 0, 1), 2f);
        Destroy(GetComponent<ArmsUpMount>());
        Destroy(GetComponent<BoxCollider2D>());
        Destroy(GetComponent<PolygonCollider2D>());
        Destroy(GetComponent<RotateOnGround>());
        m_IsMounted = true;
        // Post-increment: this note takes the holder's count and then the holder's count goes up,
        // so a holder at 1 gives this note 1 and the next note 2, which doubles that note's
        // offset.
        m_Count = m_CurrentMount.GetComponent<MoneyMountOnly>().m_Count++;
        // Caps the rotation and position multiplier at five.
        m_Count = Mathf.Clamp(m_Count, 1, 5);
        transform.localEulerAngles = m_Rotation * m_Count;
        transform.localScale = m_Scale;
        transform.localPosition = m_Position * m_Count;
        atmRef.m_CreatedMoney.Remove(this.gameObject);
    }

    protected override bool CanAddToTarget(GameObject g)
    {
        bool couldAdd = base.CanAddToTarget(g);
        if (g.GetComponent<ArmsUpMount>())
        {
            if (g.GetComponent<ArmsUpMount>().m_IsMounted)
            {
                couldAdd = false;
            }
        }
        return couldAdd;
    }
}
