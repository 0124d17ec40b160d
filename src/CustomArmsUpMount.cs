/*
 * Applies the base reversed mount visual, then, for characters on hand layer 2, overrides this
 * mount's local rotation, scale and position with the configured values.
 */
using UnityEngine;

public class CustomArmsUpMount : ArmsUpMount
{
	public Vector3 m_CPosition;
	public Vector3 m_CRotation;
	public Vector3 m_CScale;


	public override void ApplyMountVisual(CharacterTrigger ct) {
		base.ApplyReversedMountVisual(ct);
		if(ct.m_HandLayer == 2) {
			transform.localEulerAngles = m_CRotation;
			transform.localScale = m_CScale;
			transform.localPosition = m_CPosition;
		}
		Debug.Log("rotate");
	}
}
