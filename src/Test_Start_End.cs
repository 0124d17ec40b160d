/*
 * A component whose Unity enable and disable callbacks have empty bodies.
 */
using UnityEngine;

public class Test_Start_End : MonoBehaviour
{
    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }  
}
