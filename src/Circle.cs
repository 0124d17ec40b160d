/*
 * A self-animating object that resets its scale when pressed and squashes to a height of 0.6 on
 * drop. It plays its AudioSource while mounted and stops it on reset.
 */
using UnityEngine;

public class Circle : SelfAnimating
{
	public override void ActionDown(Vector3 mousePosition)
	{
		base.ActionDown(mousePosition);
		base.transform.localScale = Vector3.one;
	}

	public override void ApplyMountVisual(CharacterTrigger ct)
	{
		base.ApplyMountVisual(ct);
		base.GetComponent<AudioSource>().Play();
	}

	public override void ResetVisual(CharacterTrigger ct)
	{
		base.ResetVisual(ct);
		base.GetComponent<AudioSource>().Stop();
	}

	public override void DropSound()
	{
		base.DropSound();
		base.transform.localScale = new Vector3(1f, 0.6f, 1f);
	}
}
