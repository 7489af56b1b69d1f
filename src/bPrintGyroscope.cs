using UnityEngine;

public class bPrintGyroscope : MonoBehaviour {
	
	UILabel m_myUILabel;
	
	// Use this for initialization
	void Start () 
	{
		m_myUILabel = GetComponent<UILabel>();
		
		if(!m_myUILabel)
		{
			Debug.LogError("PrintGyroscope: missing UILabel component!");
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Input.gyro.enabled must be set elsewhere, otherwise the label only ever shows the
		// disabled text.
		if(!Input.gyro.enabled)
		{
			m_myUILabel.text = "gyroscope disabled";
			return;
		}
		
		// Attitude is a quaternion printed with two decimals.
		m_myUILabel.text = Input.deviceOrientation.ToString() + ", " + Input.gyro.attitude.ToString("F2");
	}
}
