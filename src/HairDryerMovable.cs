using UnityEngine;

public class HairDryerMovable : Parfume {

    protected override void Spray() {
        RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector3.right, 2f, m_CharacterLayer);
        if (hit.collider != null) {
            if(hit.collider.name != "HairTrigger" && hit.collider.name != "BeardParent")
                return;

            Character c = hit.transform.GetComponentInParent<Character>();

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

            Transform head = c.transform.Find("Body1/Spine1/Spine2/Spine3/Head 1/Hair");
            head.GetComponent<Animator>().Play("HairAnimation");

            Transform head2 = c.transform.Find("Body1/Spine1/Spine2/Spine3/Head 1/Eyes");
            head2.GetComponent<Animator>().SetBool("Close", true);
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
            Transform head = m_LastTarget.transform.Find("Body1/Spine1/Spine2/Spine3/Head 1/Hair");
			head.GetComponent<Animator>().Play("Idle");

            Transform head2 = m_LastTarget.transform.Find("Body1/Spine1/Spine2/Spine3/Head 1/Eyes");
            head2.GetComponent<Animator>().SetBool("Close", false);

            m_LastTarget = null;
        }
    }
}
