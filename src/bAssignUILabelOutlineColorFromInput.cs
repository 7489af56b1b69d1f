/*
 * Each frame, copies the shared input color into the outline color of the UILabel on this object.
 */
using UnityEngine;

public class bAssignUILabelOutlineColorFromInput : MonoBehaviour
{
    private UILabel m_myUILabel = null;

    void Start()
    {
        // The label is looked up once, and an error is logged if it is absent.
        m_myUILabel = GetComponent<UILabel>();
        if (!m_myUILabel)
        {
            Debug.LogError("bAssignUILabelOutlineColorFromInput: missing UILabel");
        }
    }

    void Update()
    {
        m_myUILabel.effectColor = GlobalData.g_colorFromInput;
    }
}
