/*
 * Shows a "loading" label on the attached Text at start, then switches it to "tap to continue"
 * once more than 2 seconds of scaled time have passed.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LocalizeTextCdd : MonoBehaviour
{
    public string text;

    private float timer;

    // Use this for initialization

    private void Start()
    {
        GetComponent<Text>().text ="加载中";
    }

    // Update is called once per frame

    private void Update()
    {

        timer += Time.deltaTime;
        if (timer >2)
        {
            // The comparison stops the same string from being reassigned on every later frame.
            if (GetComponent<Text>().text!= "点击继续")
            {
                GetComponent<Text>().text = "点击继续";
            }
        }
 
    }
}
