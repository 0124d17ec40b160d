/*
 * Holds a per-object price that can be set in the inspector, defaulting to 1.99.
 */
using UnityEngine;

public class PriceObject : MonoBehaviour
{
	public float m_Price = 1.99f;

}
