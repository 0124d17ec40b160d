/*
 * Empty MonoBehaviour; its Start and Update hold no code.
 */
using UnityEngine;

public class SdkConfig : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
