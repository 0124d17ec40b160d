/*
 * Shows a smoothed frame time and frame rate in red at the top-left corner of the screen.
 */
using UnityEngine;

public class ShowFPS : MonoBehaviour
{
    public float m_DeltaTime = 0.0f;
    private float m_MiliSec = 0;
    private float m_FPS = 0;

    void Update()
    {
        // Moving average that moves 10% toward each new unscaled delta. At a steady 60 fps it
        // settles near 0.0167 s, shown as 16.7 ms (60 fps), whatever Time.timeScale is.
        m_DeltaTime += (Time.unscaledDeltaTime - m_DeltaTime) * 0.1f;
        m_MiliSec = m_DeltaTime * 1000.0f;
        m_FPS = 1.0f / m_DeltaTime;
    }

    void OnGUI()
    {
        string text = string.Format("{0:0.0} ms ({1:0.} fps)", m_MiliSec, m_FPS);
        GUI.color = Color.red;
        GUI.Label(new Rect(0, 0, 100, 30), text);
    }
}
