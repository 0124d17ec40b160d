/*
 * Declares a component with no members, so adding it gives an object no behaviour.
 */
using UnityEngine;

public class SynthesizerCollider : MonoBehaviour
{
    
}
