/*
 * Shows song progress as a percentage with three decimals; g_currAudioTime is a 0 to 1 fraction,
 * so 0.5 shows as "50.000%".
 */
using UnityEngine;

public class bNGUILabelPrintProgress : MonoBehaviour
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
        m_myUILabel.text = (GlobalData.g_currAudioTime * 100).ToString("F3") + "%";
    }
}
