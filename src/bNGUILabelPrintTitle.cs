/*
 * Scrolls the label's text like a marquee: every updateInterval seconds, while GlobalData allows
 * updates, the first character moves to the end.
 */
using UnityEngine;

public class bNGUILabelPrintTitle : MonoBehaviour {

    UILabel m_myUILabel;
    float m_timeElapsed;
    public float updateInterval = 0.1f;

    void Start()
    {
        m_myUILabel = GetComponent<UILabel>();
    }

    void Update()
    {
        if (!GlobalData.CanRunUpdate()) return;

        m_timeElapsed += Time.deltaTime;
        if (m_timeElapsed > updateInterval)
        {
            // Resetting to zero drops leftover time, so the text shifts by at most one character
            // per frame.
            m_timeElapsed = 0f;

            char c = m_myUILabel.text[0];
            m_myUILabel.text = m_myUILabel.text.Remove(0, 1);
            m_myUILabel.text += c;
        }
    }
}
