/*
 * A tip shown over the character-drawer button until the button is clicked the first time;
 * SetClicked hides it.
 */
using UnityEngine;

public class UITip : MonoBehaviour
{
    public void SetClicked()
    {
        gameObject.SetActive(false);
    }
}
