/*
 * Sets the 3D physics gravity from the device gyro each frame: x times xMultiplier, y negated, z
 * zero, plus bias. For example, gyro gravity (0.1, -0.9) with a multiplier of 5 and zero bias
 * gives (0.5, 0.9, 0).
 */
using UnityEngine;

public class bNGUILabelPrintGyroGravity : MonoBehaviour
{
    public float xMultiplier = 5.0f; // for small gravitational movement
    public Vector3 bias; // calibration

    UILabel m_myUILabel;

    void Start()
    {
        m_myUILabel = GetComponent<UILabel>();

        if (!m_myUILabel)
            Debug.LogError("bNGUILabelPrintGyroGravity: missing UILabel component!");
    }

    void Update()
    {
        Physics.gravity = new Vector3(Input.gyro.gravity.x * xMultiplier, -Input.gyro.gravity.y, 0f) + bias;
    }
}
