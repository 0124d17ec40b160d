/*
 * A grab on this instance creator creates a copy unless one has already been made. Creation then
 * activates every direct child.
 */
using UnityEngine;

public class ExpandedInstance : ObjectInstanceCreator
{
	#region Base Callbacks

	public override void ActionDown(Vector3 mousePosition)
	{
		base.ActionDown(mousePosition);

		if (!m_Dublicated)
		{
			CreateInstance();
		}
	}

	protected override void CreateInstance()
	{
		base.CreateInstance();

		// Iterating a Transform gives only its direct children.
		foreach (Transform t in transform)
		{
			t.gameObject.SetActive(true);
		}
	}

	#endregion
}
