/*
 * A UI Graphic that clears its vertex helper, so it builds an empty mesh and draws nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class EmptyGraphic : Graphic
{
	protected override void OnPopulateMesh(VertexHelper vh)
	{
		vh.Clear();
	}
}
