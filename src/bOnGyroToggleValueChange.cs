/*
 * Turns the device gyroscope on or off to match the toggle's value.
 */
using UnityEngine;

public class bOnGyroToggleValueChange : MonoBehaviour {

    public UIToggle gyroToggle;

    public void OnGyroToggleValueChange()
    {
        Input.gyro.enabled = gyroToggle.value;
    }
}
