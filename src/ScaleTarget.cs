/*
 * Moves the uniform scale linearly toward m_Target, by at most m_Speed each second.
 */
using UnityEngine;

public class ScaleTarget : MonoBehaviour
{
	public float m_Target;
	public float m_Speed;
	
	void Update()
	{
		transform.localScale = Vector3.MoveTowards(transform.localScale, Vector3.one * m_Target, Time.deltaTime * m_Speed);
	}
}
