/*
 * Declares two private timing fields, a last time and a limit of 180.
 */
using UnityEngine;

public class LimitAD : MonoBehaviour
{
	private float lastTime;

	private float LimitTime = 180;
	


}
