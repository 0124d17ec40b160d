/*
 * Holds one color per object, white unless set otherwise.
 */
using UnityEngine;
public class ObjectColor : MonoBehaviour
{
    public Color m_Color = Color.white;
}
