/*
 * Mounts glasses onto a character's "Eyes" transform, taking the height from its "EyesOpen" marker
 * and the rest of the position, rotation and scale from the mount settings.
 */
using UnityEngine;

public class GlassesMount : MountRefactor
{
	public override void SetParent(Transform t)
	{
		base.transform.SetParent(t.Find("Eyes"));
	}

	/// <summary>
	/// Expects SetParent to have run first, because the position reads "EyesOpen" through the
	/// current parent; colliders are turned off while the glasses are worn.
	/// </summary>
	public override void ApplyMountVisual(CharacterTrigger ct)
	{
		this.m_IsMounted = true;
		base.transform.localEulerAngles = this.m_Rotation;
		base.transform.localScale = this.m_Scale;
		base.transform.localPosition = new Vector3(this.m_Position.x, base.transform.parent.Find("EyesOpen").localPosition.y, this.m_Position.z);
		base.EnableColliders(false);
	}
}
