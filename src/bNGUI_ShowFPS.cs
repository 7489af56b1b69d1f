/*
 * Counts frames over windows of just over one second and shows the count from the last finished
 * window as "fps: N".
 */
using UnityEngine;

public class bNGUI_ShowFPS : MonoBehaviour
{
    UILabel m_nguiLabel;
    int m_nFrames = 0;
    int m_FPS = 0;
    float m_elapsed = 0.0f;

    void Start()
    {
        m_nguiLabel = GetComponent<UILabel>();

        if (m_nguiLabel == null)
        {
            Debug.LogError("GUI_Text_ShowFPS: not attached to GUIText!");
        }
    }

    void Update()
    {
        m_elapsed += Time.deltaTime;

        // The frame that closes a window resets the counter without counting itself.
        if (m_elapsed > 1.0f)
        {
            m_elapsed = 0.0f;
            m_FPS = m_nFrames;
            m_nFrames = 0;
        }
        else
        {
            m_nFrames++;
        }

        m_nguiLabel.text = "fps: " + m_FPS.ToString();
    }
}
