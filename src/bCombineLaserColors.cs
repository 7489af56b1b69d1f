/*
 * Builds the shared input color each frame from the four input flags and publishes it to
 * GlobalData.g_colorFromInput, which the color-from-input scripts read.
 */
using UnityEngine;

public class bCombineLaserColors : MonoBehaviour
{
    public float scale;
    public Color color1;
    public Color color2;
    public Color color3;
    public Color color4;
    public Color baseColor;

    private UIWidget m_widget;

    void Start()
    {
        m_widget = GetComponent<UIWidget>();
        if (!m_widget)
        {
            Debug.LogError("bCombineLaserColors: missing UIWidget");
        }
    }

    void Update()
    {
        // The result starts from baseColor, and the scaled color of each pressed input is added on
        // top, so pressing several inputs mixes their colors.
        var result = baseColor;

        if (GlobalData.g_input[0])
        {
            result += color1 * scale;
        }
        if (GlobalData.g_input[1])
        {
            result += color2 * scale;
        }
        if (GlobalData.g_input[2])
        {
            result += color3 * scale;
        }
        if (GlobalData.g_input[3])
        {
            result += color4 * scale;
        }
        // Alpha is forced to 1 whatever the sums are.
        result.a = 1.0f;

        GlobalData.g_colorFromInput = result;
    }
}
