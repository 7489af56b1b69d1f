/*
 * Each frame rebuilds the label as "lane: " followed by one 0 or 1 per lane from
 * GlobalData.g_activeLanes; for example, four lanes with the middle two active read "lane: 0110".
 */
using UnityEngine;

public class bNGUI_ShowLanes : MonoBehaviour
{
    UILabel m_myUILabel;

    void Start()
    {
        m_myUILabel = GetComponent<UILabel>();

        if (!m_myUILabel)
        {
            Debug.LogError("missing UILabel");
        }
    }

    void Update()
    {
        m_myUILabel.text = "lane: ";

        for (int i = 0; i < GlobalData.LaneNum; i++)
        {
            m_myUILabel.text += System.Convert.ToInt32(GlobalData.g_activeLanes[i]).ToString();
        }
    }
}
