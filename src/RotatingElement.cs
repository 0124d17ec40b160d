/*
 * Spins the object about its Z axis at m_Speed degrees per second.
 */
using UnityEngine;

public class RotatingElement : MonoBehaviour
{
	public float m_Speed;

	void Update()
	{
		transform.Rotate(0, 0, m_Speed * Time.deltaTime);
	}
}
