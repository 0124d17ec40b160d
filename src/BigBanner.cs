/*
 * Hides its game object through Close, but only once it has been enabled for 2 seconds.
 */
using UnityEngine;

public class BigBanner : MonoBehaviour
{
    private float timer;

    private void OnEnable()
    {
        timer = 0;
    }

    private void Update()
    {
        timer += Time.deltaTime;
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
