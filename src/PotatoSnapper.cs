/*
 * Turns off the BoxCollider2D of each object snapped into this holder, so it stops colliding.
 */
using UnityEngine;

public class PotatoSnapper : SnapperHolder
{
	public override void OnSnapped (GameObject g)
	{
		g.GetComponent<BoxCollider2D>().enabled = false;
	}
}
