/*
 * Each frame rebuilds the label as "input: " followed by one 0 or 1 per lane, read from
 * GlobalData.g_input.
 */
using UnityEngine;

public class bNGUILabelPrintInput : MonoBehaviour
{
    UILabel m_myUILabel;

    void Start()
    {
        m_myUILabel = GetComponent<UILabel>();

        if (!m_myUILabel)
            Debug.LogError("bNGUILabelPrintInput: missing UILabel component!");

    }

    void Update()
    {
        // Resetting the text first keeps the digits from piling up across frames.
        m_myUILabel.text = "input: ";

        for (int i = 0; i < GlobalData.LaneNum; i++)
            m_myUILabel.text += System.Convert.ToInt32(GlobalData.g_input[i]).ToString();
    }
}
