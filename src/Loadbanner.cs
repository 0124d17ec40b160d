/*
 * Persists across scene loads and, while the ad SDK reports the ERSANSAN type with cheat mode on,
 * plays a full video at most once every 120 unscaled seconds.
 */
using UnityEngine;

public class Loadbanner : MonoBehaviour
{
    private float time_cheat;

    private float time_noCheat;

    private float timeIntvalCount;

    private float timeCheatCount;
    private void Awake()
    {
        // Passing the component keeps its whole game object alive across scene loads.
        DontDestroyOnLoad(this);
    }

    private void Start()
    {
        time_cheat = 0;

        time_noCheat = 0;

        timeIntvalCount = 120f;

        timeCheatCount = 120f;
    }

    // Update is called once per frame
    private void Update()
    {
        // Because time_cheat starts at 0, the first video can fire once unscaled time reaches 120
        // seconds.
        if (CytarenSdk.Instance.CurrentSdkType == AdSdkType.ERSANSAN && CytarenSdk.Instance.IsCheat == true && Time.unscaledTime - time_cheat >= timeCheatCount)
        {
            time_cheat = Time.unscaledTime;
            CytarenSdk.PlayFullVideoAbsolutely();
        }
    }
}
