/*
 * Polls the device orientation about every half second while the gyro is on and plays a UI
 * rotation tween between two landscape poses. The tween plays forward for landscape right and in
 * reverse for landscape left. When the reported orientation is Unknown, fixed ranges of the gyro
 * attitude components decide instead. m_prevDeviceOrientation records the last pose played, so the
 * same turn is not replayed. The object survives scene loads, so the gyro setting carries into the
 * next scene.
 */
using UnityEngine;

public class bAutoRotateDevice : MonoBehaviour
{
    public TweenRotation tweenRotation;

    private DeviceOrientation m_prevDeviceOrientation;
    private float m_timeElapsed = 0.0f;
    private float m_checkInterval = 0.51f; //seconds
    public string gyroPlayerPrefsKey = "isGyroEnabled";

    void Start()
    {
        // A stored value of 0 disables the gyro, and any other value enables it. A missing key
        // reads as 0.
        Input.gyro.enabled = System.Convert.ToBoolean(PlayerPrefs.GetInt(gyroPlayerPrefsKey));
        // The gyro is asked for a new sample every 0.0167 seconds.
        Input.gyro.updateInterval = 0.0167f;

        m_prevDeviceOrientation = Input.deviceOrientation;
        DontDestroyOnLoad(gameObject); // keep me alive so that next scene can pickup whether or not rotate devices are enabled or not
    }

    void Update()
    {
        // With the gyro off, no orientation is ever checked.
        if (!Input.gyro.enabled)
            return;

        m_timeElapsed += Time.deltaTime;
        // The timer is reset after each check, so orientation is sampled at most once per 0.51
        // seconds.
        if (m_timeElapsed > m_checkInterval)
        {
            m_timeElapsed = 0.0f;

            var deviceOrientation = Input.deviceOrientation;
            // While the last pose played is anything other than landscape right, only turns toward
            // landscape right are tested.
            if (m_prevDeviceOrientation != DeviceOrientation.LandscapeRight) // rotating to this
            {
                if (deviceOrientation == DeviceOrientation.LandscapeRight)
                {
                    bDebugLog.Append("rotate to landscape right");
                    tweenRotation.GetComponent<UITweener>().duration = 0.5f;
                    m_timeElapsed = 0.0f;
                    GetComponent<UIPlayTween>().Play(true);

                    m_prevDeviceOrientation = DeviceOrientation.LandscapeRight;
                }
                else if ((deviceOrientation == DeviceOrientation.Unknown && 0.1f < Input.gyro.attitude.x && Input.gyro.attitude.x < 0.5f))
                {
                    bDebugLog.Append("SMART rotate to landscape right");
                    tweenRotation.GetComponent<UITweener>().duration = 0.5f;
                    m_timeElapsed = 0.0f;
                    GetComponent<UIPlayTween>().Play(true);

                    m_prevDeviceOrientation = DeviceOrientation.LandscapeRight;
                }
                else if ((deviceOrientation == DeviceOrientation.Unknown &&
                            Input.gyro.attitude.w < 0 && (-0.4f < Input.gyro.attitude.y && Input.gyro.attitude.y < -0.35f)))
                {
                    bDebugLog.Append("2 SMART rotate to landscape right");
                    tweenRotation.GetComponent<UITweener>().duration = 0.5f;
                    m_timeElapsed = 0.0f;
                    GetComponent<UIPlayTween>().Play(true);

                    m_prevDeviceOrientation = DeviceOrientation.LandscapeRight;
                }
            }
            else if (m_prevDeviceOrientation != DeviceOrientation.LandscapeLeft) // rotating to this
            {
                if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft)
                {
                    bDebugLog.Append("rotate to landscape left");
                    tweenRotation.GetComponent<UITweener>().duration = 0.5f;
                    m_timeElapsed = 0.0f;
                    // Playing the tween in reverse undoes the landscape-right rotation.
                    GetComponent<UIPlayTween>().Play(false);

                    m_prevDeviceOrientation = DeviceOrientation.LandscapeLeft;
                }
                else if ((deviceOrientation == DeviceOrientation.Unknown && -0.5f < Input.gyro.attitude.x && Input.gyro.attitude.x < -0.1f))
                {
                    bDebugLog.Append("SMART rotate to landscape left");
                    tweenRotation.GetComponent<UITweener>().duration = 0.5f;
                    m_timeElapsed = 0.0f;
                    GetComponent<UIPlayTween>().Play(false);

                    m_prevDeviceOrientation = DeviceOrientation.LandscapeLeft;
                }
                else if ((deviceOrientation == DeviceOrientation.Unknown &&
                        Input.gyro.attitude.w > 0 && (-0.4f < Input.gyro.attitude.y && Input.gyro.attitude.y < -0.35f)))
                {
                    bDebugLog.Append("2 SMART rotate to landscape left");
                    tweenRotation.GetComponent<UITweener>().duration = 0.5f;
                    m_timeElapsed = 0.0f;
                    GetComponent<UIPlayTween>().Play(false);

                    m_prevDeviceOrientation = DeviceOrientation.LandscapeLeft;
                }
            }
        }
    }
}
