/*
 * Spins the object continuously about all three axes, at separate degrees-per-second speeds,
 * starting from its initial orientation.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{
	Vector3 m_Angle;
	public float m_SpeedX;
	public float m_SpeedZ;
	public float m_SpeedY = 50;

	void Start()
	{
		m_Angle = transform.eulerAngles;
	}

	void Update()
	{
		// Angles accumulate in the field instead of being read back from the transform; at the
		// default 50, y gains 50 degrees each second.
		m_Angle.y += Time.deltaTime * m_SpeedY;
		m_Angle.x += Time.deltaTime * m_SpeedX;
		m_Angle.z += Time.deltaTime * m_SpeedZ;

		transform.eulerAngles = m_Angle;
	}
}
