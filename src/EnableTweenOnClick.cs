/*
 * Each click resets the attached UITweener to its start and plays it forward again.
 */
using UnityEngine;

public class EnableTweenOnClick : InteractableObject
{
	public override void ActionClick(Vector3 mousePosition)
	{
		base.ActionClick(mousePosition);

		GetComponent<UITweener>().Reset();
		GetComponent<UITweener>().Play(true);
	}
}
