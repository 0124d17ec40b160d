/*
 * Swings the cart's bag holder up when the cart is grabbed and back down when it is released,
 * using the rotation tween found on the "ShopBagHolder" child in Start. If the cart also carries
 * an ArmsUpMount, release keeps the holder raised while any key of the InteractableObject's
 * m_ExtraUpEvent has a CharacterTrigger.
 */
using UnityEngine;

public class ShopCart : Snapper
{
    #region private members 	
    private TweenRotation m_RotationTween;
    #endregion

    #region mono 	
    protected override void Start()
    {
        m_RotationTween = transform.Find("ShopBagHolder").GetComponent<TweenRotation>();

        base.Start();
    }
    #endregion

    #region public methods 	
    public override void ActionDown(Vector3 mousePosition)
    {
        // Clears any tilt before lifting.
        transform.localEulerAngles = Vector3.zero;

        AnimateHolder(true);

        base.ActionDown(mousePosition);
    }

    public override void ActionUp(Vector3 mousePosition)
    {
        if (GetComponent<ArmsUpMount>() != null)
        {
            var characterEvents = GetComponent<InteractableObject>().m_ExtraUpEvent;
            var containsCharacter = false;

            // One owner with a CharacterTrigger is enough; later keys cannot set the flag back.
            foreach (var eventOwner in characterEvents.Keys)
            {
                if (eventOwner.GetComponent<CharacterTrigger>())
                    containsCharacter = true;
            }

            if (!containsCharacter)
                AnimateHolder(false);
        }
        else
        {
            AnimateHolder(false);
        }

        base.ActionUp(mousePosition);
    }
    #endregion

    #region private methods 	
    private void AnimateHolder(bool pickup)
    {
        // Pickup tweens z rotation from 0 to 90 degrees, release from 90 to 0; Reset before
        // enabling restarts the tween from the new from value.
        m_RotationTween.from = pickup == false ? new Vector3(0, 0, 90) : Vector3.zero;
        m_RotationTween.to = pickup == false ? Vector3.zero : new Vector3(0, 0, 90);
        m_RotationTween.Reset();
        m_RotationTween.enabled = true;
    }
    #endregion
}
