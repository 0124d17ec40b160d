/*
 * Lets the sign-up run from the inspector. Setting sendNow makes the next Update clear the flag
 * and call SubscribeOnClick once.
 */
using UnityEngine;
using UnityEngine.UI;

public class SubscribeNews : MonoBehaviour {

    public MailChimp.MailchimpPlugin mailchimpPlugin;

    public InputField input;
    public Text info;

    private MailChimp.MailchimpPluginBase.Callback callback;

    public bool sendNow = false;

    private void Update()
    {
        if (sendNow)
        {
            // The flag is cleared before the call, so one set leads to exactly one attempt.
            sendNow = false;
            SubscribeOnClick();
        }
    }

    public void SubscribeOnClick()
    {
        mailchimpPlugin.AddEmail(input.text, SubscribeFinished);
    }

    void SubscribeFinished(bool success)
    {
        if (!success)
        {
            info.text = "Error";
        }
        else
        {
            info.text = "Done";
        }
    }
}
