/*
 * A component whose enable and disable handlers run no code.
 */
using UnityEngine;

public class CloseBanner : MonoBehaviour
{
    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }
}
