// Stand-in for Unity Standard Assets' rolling Ball (UnityStandardAssets.Vehicles.Ball.Ball).
// The engine here has no 3D physics, so Move slides the ball along the direction instead of
// rolling it, and a jump has no ground to push from.
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Ball
{
	public class Ball : MonoBehaviour
	{
		[SerializeField] private float m_MovePower = 5f;

		public void Move(Vector3 moveDirection, bool jump)
		{
			transform.position += moveDirection * m_MovePower * Time.deltaTime;
		}
	}
}
