/*
 * Destroys its object m_Delay seconds after Start, one second by default.
 */
using System.Collections;
using UnityEngine;

public class DestroyAfterDelay : MonoBehaviour
{
    public float m_Delay = 1;

    private IEnumerator Start() 
	{ 
		yield return new WaitForSeconds(m_Delay);
        Destroy(gameObject);
    }
}
