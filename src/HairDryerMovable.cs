/*
 * Handheld dryer that, while aimed at a character's hair or beard collider within 2 units to its
 * right, plays the spray expression, runs the hair animation and closes the eyes. Stop undoes both
 * when the ray leaves or the button is released.
 */
using UnityEngine;

public class HairDryerMovable : Parfume {

    protected override void Spray() {
        RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector3.right, 2f, m_CharacterLayer);
        if (hit.collider != null) {
            // Hits on any other character collider are ignored without stopping the current
            // target.
            if(hit.collider.name != "HairTrigger" && hit.collider.name != "BeardParent")
                return;

            Character c = hit.transform.GetComponentInParent<Character>();

            // A new character first releases the old one; it is picked up on a later Spray call,
            // once m_LastTarget is null.
            if (m_LastTarget != null && m_LastTarget != c) {
                Stop();
                return;
            }
            else if (m_LastTarget == c && c != null) {
                if (m_Loop)
                    StartCoroutine(LoopEmotion(1.5f));
                return;
            }
            else if (c == null)
                return;

            m_LastTarget = c;
            m_LastTarget.PlayFacialExpression(m_SprayEmotion);

            Transform hair = c.transform.Find("Body1/Spine1/Spine2/Spine3/Head 1/Hair");
            hair.GetComponent<Animator>().Play("HairAnimation");

            Transform eyes = c.transform.Find("Body1/Spine1/Spine2/Spine3/Head 1/Eyes");
            eyes.GetComponent<Animator>().SetBool("Close", true);
        }
        else
            Stop();
    }

    public override void ActionUp(Vector3 mousePosition) {
        Stop();
        base.ActionUp(mousePosition);
    }

    void Stop() {
        if (m_LastTarget != null) {
            Transform hair = m_LastTarget.transform.Find("Body1/Spine1/Spine2/Spine3/Head 1/Hair");
			hair.GetComponent<Animator>().Play("Idle");

            Transform eyes = m_LastTarget.transform.Find("Body1/Spine1/Spine2/Spine3/Head 1/Eyes");
            eyes.GetComponent<Animator>().SetBool("Close", false);

            m_LastTarget = null;
        }
    }
}
