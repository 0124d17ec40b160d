/*
 * Snaps an item into place and reports it when the item is released over this holder.
 */
using UnityEngine;

public class JumpRopeHolder : SnapperHolder
{
    override protected void AddSnappEvent(Snapper go)
    {
        go.AddEvent(ActionType.Up, gameObject, delegate () {
            SnapDelegate(go,true);
            OnSnapped(go.gameObject);
        },2);
    }
}
