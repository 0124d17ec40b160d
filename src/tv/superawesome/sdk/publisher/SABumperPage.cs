/*
 * Keeps one persistent component for the pre-ad page. createInstance builds a named game object
 * holding it only while the static reference is null, and overrideName first makes sure that
 * instance exists.
 */
using UnityEngine;
using UVScreenOrientation = UnityEngine.ScreenOrientation;

namespace tv.superawesome.sdk.publisher
{
    public class SABumperPage : MonoBehaviour
    {

        // single instance
        static SABumperPage staticInstance = null;

        public static void createInstance()
        {

            // check if it's null
            if (staticInstance == null)
            {
                // create game object
                GameObject obj = new GameObject();
                staticInstance = obj.AddComponent<SABumperPage>();

                // set name and make sure it doesnt get destroyed
                staticInstance.name = "SABumperPage";
                // DontDestroyOnLoad keeps the object across scene loads, so the static reference
                // stays usable after a scene change.
                DontDestroyOnLoad(staticInstance);
            }
        }

        public static void overrideName(string name)
        {
            createInstance();
            string assetName = name;
        }
    }
}
