/*
 * After the base grab handling, the flag becomes a child of the container for its floor (m_Floor).
 */
using UnityEngine;

public class FlagSnapper : Snapper 
{
	#region Base Callbacks
	public override void ActionDown (Vector3 mousePosition)
	{
		base.ActionDown (mousePosition);
		transform.SetParent(App._Instance.m_Camera.m_FloorObjects[m_Floor].transform);
	}
	#endregion
}
