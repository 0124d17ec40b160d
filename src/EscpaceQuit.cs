/*
 * Each frame, an Escape press with the shared flag clear sets the flag, calls the SDK quit, and
 * clears it half a second later.
 */
using UnityEngine;

public class EscpaceQuit : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // 如果按下 ESC 键
        if (Input.GetKeyDown(KeyCode.Escape)&&!ADS_Center.Instance.isShow)
        {
            ADS_Center.Instance.isShow = true;
            //退出广告
            CytarenSdk.Instance.OnQuitGame();
            Debug.Log(string.Format("<color=green>{0}</color>", "CytarenSdk退出游戏"));
            // Invoke looks the method up by this string, so renaming Chang_isShow breaks the
            // reset.
            Invoke("Chang_isShow", 0.5f);
        }
    }
    private void Chang_isShow()
    {
        ADS_Center.Instance.isShow = false;
    }
}
