/*
 * A snap holder for trampolines. Releasing a Character on it, unless its animation is locked,
 * locks the animation, sets the Jumping animator flag, shows both particle children and m_Emotion,
 * and holds the character in place. Picking the character up reverses these steps and re-checks it
 * as a new candidate. m_Animating remembers that a jump is running.
 */
using UnityEngine;

public class Trampoline : AnimationSnapper
{
    bool m_Animating = false;

    private void OnEnable()
    {
        // Sets the Jumping flag again when the object is re-enabled during a jump.
        if (m_Animating)
        {
            GetComponent<Animator>().SetBool("Jumping", true);
        }
    }

    protected override void AddSnappEvent(Snapper go)
    {
        go.AddEvent(ActionType.Up, gameObject,
        () =>
        {
            // A Character whose animation is already locked is not snapped. Every Snapper that
            // reaches here must carry a Character.
            if(go.GetComponent<Character>().m_LockedAnimation)
            {
                return;
            }
            SnapDelegate(go);
            OnSnapped(go.gameObject);
        }, 10);
    }

    protected override void SnapDelegate(Snapper go, bool withsound = true)
    {
        go.GetComponent<Character>().m_LockedAnimation = true;
        // Requires children named Particle1 and Particle2.
        transform.Find("Particle1").gameObject.SetActive(true);
        transform.Find("Particle2").gameObject.SetActive(true);

        GetComponent<Animator>().SetBool("Jumping", true);
        m_Animating = true;

        go.GetComponent<Character>().PlayFacialExpression(m_Emotion);
        go.GetComponent<GravityObject>().EnableGravity(false);
        go.EnableOrder(false);
        m_HoldingObject = true;

        MoveToHolder(go.gameObject, go.m_Offset + m_MyOffset, withsound);

        go.AddEvent(ActionType.Down, gameObject,
        () =>
        {
            go.GetComponent<Character>().m_LockedAnimation = false;
            GetComponent<Animator>().SetBool("Jumping", false);
            transform.Find("Particle1").gameObject.SetActive(false);
            transform.Find("Particle2").gameObject.SetActive(false);
            Debug.Log("-------------------" + this);
            go.GetComponent<Character>().SetAnimatorState(m_StateName, false);
            go.GetComponent<GravityObject>().EnableGravity(true);

            go.EnableOrder(true);
            m_HoldingObject = false;
            OnReleased(go.gameObject);
            // Only the Down handler is removed here; unlike the base release, the character is not
            // reparented and m_SnapObject is not cleared.
            go.RemoveEvent(ActionType.Down, gameObject);
            OnTriggerEnter2D(go.GetComponent<Collider2D>());
            // Cleared last, so OnEnable stops restoring the jump.
            m_Animating = false;
        }, 20);

        m_SnapObject = go;
        if (m_SnapObject != null)
        {
            m_SnapObject.m_Parent = this;
        }
    }
}
