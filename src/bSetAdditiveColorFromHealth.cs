using UnityEngine;

public class bSetAdditiveColorFromHealth : MonoBehaviour {
	public Color minColor;
	public Color maxColor;
	public string shaderColorName = "_TintColor";
	
	private Color m_myColorDiff = new Color();

	// Use this for initialization
	void Start () {
		// The difference is cached once, so changes to min or max in play are ignored.
		m_myColorDiff = maxColor - minColor;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Health from 0 to 1 lerps min to max; 0.5 gives the midpoint.
		renderer.material.SetColor(shaderColorName, minColor + (GlobalData.g_health * m_myColorDiff));
	}
}
