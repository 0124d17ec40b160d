/*
 * Shrinks the object as its forward direction, turned by a random integer yaw from -20 to 19,
 * moves away from the camera's forward.
 */
using UnityEngine;

public class ScaleByAngle : MonoBehaviour
{
	float m_Offset;

	void Start()
	{
		m_Offset = UnityEngine.Random.Range(-20, 20);
	}

	void Update()
	{
		float angle = Vector3.Angle(Camera.main.transform.forward, Quaternion.Euler(0, m_Offset, 0) * (transform.forward));

		// Scale stays 1 up to 2 degrees; at 40 degrees it is 1/20.
		transform.localScale = Vector3.one / Mathf.Clamp(angle / 2, 1, 180);
	}
}
