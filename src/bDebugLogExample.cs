/*
 * Logs the screen resolution once to the on-screen debug log at start.
 */
using UnityEngine;

public class bDebugLogExample : MonoBehaviour
{
    void Start()
    {
        bDebugLog.Append("Screen res: " + Screen.width.ToString() + "x" + Screen.height.ToString());
    }

    void Update()
    {

    }
}
