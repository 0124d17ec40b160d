/*
 * Stores a position and a rotation, set in the inspector, for other code to read.
 */
using UnityEngine;

public class InBagPosition : MonoBehaviour {

    public Vector3 m_Position;
    public Vector3 m_Rotation;
}
