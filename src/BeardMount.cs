/*
 * Beard mount. SetParent attaches the beard to the target's "Mouth" child and does nothing for a
 * null target or one without a Mouth. After the base mount visual, the beard moves under
 * "BeardParent", found beside its parent.
 */
using UnityEngine;

public class BeardMount : MountRefactor
{
    public bool m_UseManualInitScale;
    public Vector3 m_ManualInitScale;
    public BeardShelves m_Shelves;

    protected override void Start()
    {
        base.Start();
        if(m_UseManualInitScale)
        {
            m_InitScale = m_ManualInitScale;
        }
    }

    public override void SetParent(Transform t)
    {
        if (t == null)
        {
            return;
        }
        if (t.Find("Mouth") == null)
        {
            return;
        }

        transform.SetParent(t.Find("Mouth"));
    }

    public override void ApplyMountVisual(CharacterTrigger ct)
    {
        base.ApplyMountVisual(ct);
        // Relies on the parent having a parent with a BeardParent child.
        transform.SetParent(transform.parent.parent.Find("BeardParent"));
    }
}
