/*
 * Serialisable settings pairing a layer mask with an angle, a ground centre and a ground width.
 */
using System;
using UnityEngine;

[Serializable]
public class GroundTypeAndRotation
{
	public LayerMask m_Mask;

	public Vector3 m_Angle;

	public Vector3 m_GroundCenter;

	public float m_GroundWidth;
}
