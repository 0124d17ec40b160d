/*
 * Holds an Inspector-set GameObject reference; enabling the component runs no code.
 */
using UnityEngine;

public class Game : MonoBehaviour
{

    public GameObject bugbanner;

    private void OnEnable()
    {
    
    }
}
