/*
 * Each frame writes the current hit streak from GlobalData to the label followed by "x", so a
 * streak of 12 reads "12x".
 */
using UnityEngine;

public class bNGUILabelPrintStreak : MonoBehaviour
{
    UILabel m_myUILabel;

    void Start()
    {
        m_myUILabel = GetComponent<UILabel>();

        if (!m_myUILabel)
            Debug.LogError("bNGUILabelPrintStreak: missing UILabel component!");
    }

    void Update()
    {
        m_myUILabel.text = GlobalData.g_streak.ToString() + "x";
    }
}
