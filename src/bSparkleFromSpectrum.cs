using UnityEngine;

public class bSparkleFromSpectrum : MonoBehaviour {
	
	public float scaleFactor = 10000.0f;
	
	private Vector3 myScale = new Vector3();
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update ()
	{
		myScale.x = GlobalData.g_averageSpectrumVal;
		myScale.y = GlobalData.g_averageSpectrumVal;
		myScale.z = GlobalData.g_averageSpectrumVal;
		
		// Scale is the average spectrum times 10000, so an average of 0.0001 gives 1.
		transform.localScale = myScale * scaleFactor;
	}
}
