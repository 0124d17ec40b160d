/*
 * A body trigger whose mount removal also clears both hand triggers' mounts, with the parent's
 * hand triggers looked up on first use.
 */
using UnityEngine;

public class CharacterTriggerBody : CharacterTrigger
{
    private CharacterTrigger m_LeftTrigger;
    private CharacterTrigger m_RightTrigger;

    protected override void Start()
    {
        base.Start();
    }

    public override void RemoveCurrentMount(MountRefactor nextMount = null, bool callFromSelf = true)
    {
        base.RemoveCurrentMount(nextMount,true);
        
        if(m_LeftTrigger == null)
        {
            m_LeftTrigger = m_Parent.m_LeftTrigger;
        }

        if(m_RightTrigger == null)
        {
            m_RightTrigger = m_Parent.m_RightTrigger;
        }

        // Passing false to the hands keeps hand triggers from clearing the body again in turn.
        if (callFromSelf)
        {
            m_LeftTrigger.RemoveCurrentMount(null, false);
            m_LeftTrigger.m_MountedObject = null;

            m_RightTrigger.RemoveCurrentMount(null, false);
            m_RightTrigger.m_MountedObject = null;
        }
    }
}
