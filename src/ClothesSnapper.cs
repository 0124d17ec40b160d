/*
 * Handles a piece of clothing that the player can drag, hang on a rail holder, drop into a packed
 * state on the ground, and put on a character. Pointer input is forwarded: a costume piece passes
 * it to the clothing it belongs to, and clothing hanging on a rail passes it to that holder.
 * Otherwise the base snapper handles it. Landing on the ground packs the clothing, and picking it
 * up unpacks it. A character inside the trigger gets a release event that dresses them.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClothesSnapper : Snapper {
    
    public ClothesParameter          m_Parameters;            //!< Clothes Model
    private Transform                   m_Parts;                 //!< Body Part Holder
    private GameObject                  m_LogoPositions;         //!< Available logo attachment points
    private GameObject                  m_PackedObject;          //!< Reference to the ClothesPack
    public ClothesSnapper               m_Costume;               //!< Additional piece of clothing
    public ClothesSnapper               m_CostumeParent;         //!< The clothes, that were cloned from
    public ExpressionType               m_Emotion = ExpressionType.Smile;       //!< The expression that comes with this cloth
    private float                       m_MinDistance = 2f;                     //!< Height at which the clothing is applied
    public List<Character>              m_Targets = new List<Character>();      //!< Characters in the trigger area
    
    // Picking initial values
    [HideInInspector] public bool       m_InitLockPick;         //!< child clothes won't lock themselves !
    /// <summary>
    /// Captured in Start from the GravityObject so the holder can restore the original pick
    /// settings when the clothing is pulled off a rail.
    /// </summary>
    public Vector3                      m_InitPickOffset;       //!< the attached clothes need an offset
    
    protected override void Start () {
        
        base.Start();
        m_AutoDestructExtraEvent    = false;
        
        m_PackedObject              = transform.Find("ClothesPacked").gameObject;
        if (transform.Find ("LogoPositions"))
            m_LogoPositions         = transform.Find ("LogoPositions").gameObject;
        m_Parts                     = transform.Find("Parts");
        
        // When a fall ends, the clothing switches to its packed look, with the packed object, box
        // collider and logos hidden.
        GetComponent<GravityObject>().m_HitGroundDelegate = () => {
            GetComponent<GravityObject>().m_IsFalling = false;
            EnablePackedObject(true);
        };
        
        
        m_Parameters                    = App._Instance.m_Clothes.GetParameters(gameObject.name);
        
        if (transform.Find ("LogoPositions"))
            transform.Find ("LogoPositions").GetComponent<ClothesMashineLogos>().m_Index = -1;

        if (m_Costume != null) {
            m_Costume.m_Parameters = App._Instance.m_Clothes.GetParameters(m_Costume.gameObject.name);
        }
        
        // Read after base.Start so these are the prefab's pick settings before any holder changes
        // them.
        m_InitLockPick  = GetComponent<GravityObject>().m_LockPickPosition;
        m_InitPickOffset = GetComponent<GravityObject>().m_PickOffset;
    }
    
    public override void ActionDown (Vector3 mousePosition) {
        // A costume piece never handles input itself, so grabbing it moves the clothing it belongs
        // to.
        if (m_CostumeParent != null) {
            m_CostumeParent.ActionDown(mousePosition);
            return;
        }
        
        // True only when hanging on a holder that sits on a rail line. The pointer offset is
        // stored for sliding, and pick locking and offset are cleared so the clothes follow the
        // holder.
        if (m_Parent != null && m_Parent.GetComponent<ClothesSnapperHolder>() != null && m_Parent.GetComponent<ClothesSnapperHolder>().m_Parent != null) {
            m_Parent.GetComponent<ClothesSnapperHolder>().StartPosition();
            GetComponent<GravityObject>().m_LockPickPosition    = false;
            GetComponent<GravityObject>().m_PickOffset          = Vector3.zero;
        }
        
        // Layer 0 is set on the whole hierarchy before dragging, so every child part moves with
        // the picked clothing.
        SetLayerRecursively(gameObject, 0);
        
        EnablePackedObject(false);
        
        if (m_Parent != null && m_Parent.GetComponent<ClothesSnapperHolder>() != null && m_Parent.GetComponent<ClothesSnapperHolder>().m_Parent != null) {
            m_Parent.ActionDown(mousePosition);                 // only for holder clothes
        } else {
            // The stored initial offset is restored in case an earlier rail drag zeroed it.
            GetComponent<GravityObject>().m_PickOffset          = m_InitPickOffset;
            base.ActionDown(mousePosition);                     // for default clothes
        }
    }
    
    public override void ActionStay (Vector3 mousePosition) {
        if (m_CostumeParent != null) {
            m_CostumeParent.ActionStay(mousePosition);
        }
        else if (m_Parent != null && m_Parent.GetComponent<ClothesSnapperHolder>() != null && m_Parent.GetComponent<ClothesSnapperHolder>().m_Parent != null) {
            m_Parent.ActionStay(mousePosition);
        } else {
            GetComponent<GravityObject>().m_PickOffset          = m_InitPickOffset;
            base.ActionStay(mousePosition);
        }
    }
    
    
    public override void ActionUp (Vector3 mousePosition) {
        if (m_CostumeParent != null) {
            m_CostumeParent.ActionUp(mousePosition);
            return;
        }
        
        
        if (m_Parent != null && m_Parent.GetComponent<ClothesSnapperHolder>() != null && m_Parent.GetComponent<ClothesSnapperHolder>().m_Parent != null) {
            m_Parent.ActionUp(mousePosition);
        }
        else {
            
            base.ActionUp(mousePosition);
            // With gravity on, the polygon collider is turned off so only the box collider remains
            // while falling.
            if (GetComponent<GravityObject>().m_UseGravity)
                GetComponent<PolygonCollider2D>().enabled = false;
        }
    }
    
    /// <summary>
    /// When value is true the clothing is packed: the packed object and box collider are shown, and
    /// the sprite, polygon collider, parts, logos and costume parts are hidden. False reverses each
    /// of these.
    /// </summary>
    public void EnablePackedObject (bool value) {
        if (m_LogoPositions != null)
            m_LogoPositions.SetActive(!value);
        
        if (m_PackedObject == null)
            m_PackedObject = transform.Find("ClothesPacked").gameObject;
        
        m_PackedObject.SetActive(value);
        
        if (GetComponent<SpriteRenderer>()) {
            // This is a substring check on "add1" to "add30". For example, "Shirt_add12" already
            // matches at i = 0 because it contains "add1". Either way the scale is set once.
            for (int i = 0; i < 30; i ++) {
                if (gameObject.name.Contains("add" + (i + 1))) {
                    transform.localScale = value ? Vector3.one * 3.92f : new Vector3(0.3f, 0.3f, 1f);       // prefabs should be this scale
                    break;
                }
            }
            
            GetComponent<SpriteRenderer>().enabled = !value;
        }
        
        GetComponent<PolygonCollider2D>().enabled = !value;
        GetComponent<BoxCollider2D>().enabled = value;
        
        if (m_Parts == null) {
            m_Parts = transform.Find("Parts");
        }
        
        if (m_Parts != null)
            m_Parts.gameObject.SetActive (!value);
        
        if (m_Costume != null) {
            transform.Find ("CostumeParts").gameObject.SetActive (!value);
        }
    }
    
    void OnTriggerEnter2D (Collider2D col) {
        if (!GetComponent<GravityObject>().m_IsDraggable) {
            return;
        }
        
        Character c = col.GetComponent<Character>();
        if (c == null) {
            return;
        }
        
        // The Up event is keyed by the character's GameObject, so releasing the clothing over that
        // character dresses them. OnTriggerExit2D removes the event with the same key.
        AddEvent(ActionType.Up, c.gameObject, () => {
            ApplyClothes(c);
        }, 10f);
    }
    
    void OnTriggerExit2D (Collider2D col) {
        if (!GetComponent<GravityObject>().m_IsDraggable) {
            return;
        }
        
        Character c = col.GetComponent<Character>();
        if (c == null) {
            return;
        }
        
        RemoveEvent(ActionType.Up, c.gameObject);
    }
    
    //! Dress
    public void ApplyClothes (Character c) {
        // This is cleared first so that clothing applied while it was a costume piece stops
        // forwarding input.
        m_CostumeParent = null;
        
        if (c == null)
            return;
        
        // The costume goes on first. Its packed placeholder is destroyed and the real costume is
        // activated, then the main clothes are applied on top.
        if (m_Costume != null) {
            Destroy (transform.Find ("CostumeParts").gameObject);
            m_Costume.gameObject.SetActive (true);
            c.ApplyClothes (m_Costume.transform, m_Costume.m_Parameters);
         
            m_Costume.m_CostumeParent = null;
            m_Costume = null;
        }
        
        c.ApplyClothes(transform, m_Parameters);
        if (transform.Find ("LogoPositions"))
            c.ApplyLogo (m_Parameters, transform.Find ("LogoPositions").GetComponent<ClothesMashineLogos> ().m_Index);
        c.PlayFacialExpression (m_Emotion, default(Color));
        
        m_Targets.Clear();
        m_Costume = null;
        
        App._Instance.m_Sounds.PlayOneShot(SoundType.WearClothes);
        
        App._Instance.m_Particles.CreateParticle(ParticleType.ClothesWear, transform.position + new Vector3(0, 0.8f, -0.2f), 2f);
    }
    
    
    //Recursively Set Layer 
    void SetLayerRecursively(GameObject obj, int newLayer) {
        // The function walks the whole hierarchy depth first, giving every descendant the same
        // layer.
        if (null == obj) {
            return;
        }
        
        obj.layer = newLayer;
        
        foreach (Transform child in obj.transform) {
            if (null == child) {
                continue;
            }
            SetLayerRecursively(child.gameObject, newLayer);
        }
    }
}
