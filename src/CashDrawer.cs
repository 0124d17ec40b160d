/*
 * Lets money be dropped into an open register drawer and picked up again. It does this by
 * attaching one-off Up and Down events to the money's GravityObject. Clicks on the drawer are
 * forwarded to its Cash, which owns the open state.
 */
using UnityEngine;

public class CashDrawer : InteractableObject
{
    public bool m_IsOpened;
    Transform m_TargetPosition;
    public Cash m_Cash;

    protected override void Start()
    {
        m_TargetPosition = base.transform.Find("Reference");
        base.Start();
    }

    public override void ActionClick(Vector3 mousePosition)
    {
        base.ActionClick(mousePosition);
        // Forwarding means a click on the drawer toggles the whole register.
        m_Cash.ActionClick(mousePosition);
    }

    void MoveToDrawer(GameObject g)
    {
        // Moves the item onto the "Reference" child over 0.3 seconds and parents it to the drawer
        // so it moves with it.
        TweenTransform.Begin(g, 0.3f, g.transform, m_TargetPosition);
        g.transform.SetParent( base.transform );
        App._Instance.m_Sounds.PlayOneShot(SoundType.AddMoneyToCash);
    }

    void MoveOutOfDrawer(GameObject g)
    {
        TweenScale.Begin(g, 0.3f, Vector3.one);
        g.transform.SetParent( null );
    }

    /// <summary>
    /// Money entering the open drawer gets an Up event. Releasing it there stops its gravity and
    /// ordering and moves it into the drawer. A later press restores both and unparents it.
    /// </summary>
    void OnTriggerEnter2D(Collider2D c)
    {
        if(!m_IsOpened)
            return;

        if(!c.CompareTag("Money"))
            return;

        GravityObject go = c.GetComponent<GravityObject>();
        go.AddEvent(ActionType.Up, this.gameObject, delegate()
            {
                go.EnableGravity(false);
                go.EnableOrder(false);
                MoveToDrawer(go.gameObject);

                go.AddEvent(ActionType.Down, this.gameObject, delegate()
                    {
                        go.EnableGravity(true);
                        go.EnableOrder(true);
                        MoveOutOfDrawer(go.gameObject);
                    }, 1f);
            }, 1f);
    }

    /// <summary>
    /// Removes the pending Up event, so money dragged back out before release is not added.
    /// </summary>
    void OnTriggerExit2D(Collider2D c)
    {
        if(!m_IsOpened)
            return;
        
        if(!c.CompareTag("Money"))
            return;

        GravityObject go = c.GetComponent<GravityObject>();
        go.RemoveEvent(ActionType.Up, this.gameObject);
    }
}
