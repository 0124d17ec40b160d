/*
 * Hides its game object through Close, but only once the private timer has reached 2.
 */
using UnityEngine;

public class BigBanner : MonoBehaviour
{
    private float timer;

    private void OnEnable()
    {
    }

    public void Close()
    {
        if (timer<2)
        {
            return;
        }
        timer = 2;
        gameObject.SetActive(false);
    }
}
