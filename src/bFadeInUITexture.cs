/*
 * Fades the attached UITexture from transparent to opaque over fadeInTime seconds, then disables
 * itself.
 */
using UnityEngine;

public class bFadeInUITexture : MonoBehaviour
{
	UITexture m_myUITexture = null;
	public float fadeInTime = 2.0f;
	
	void Start() 
	{
		m_myUITexture = GetComponent<UITexture>();
		if(!m_myUITexture)
		{
			Debug.LogError("bFadeInUITexture: missing UITexture");
		}
		m_myUITexture.alpha = 0.0f;	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// With fadeInTime 2, alpha gains 0.5 per second and reaches 1 after about two seconds.
		m_myUITexture.alpha += (1.0f / fadeInTime)*Time.deltaTime;
		
		if(m_myUITexture.alpha > 1.0f)
		{
			m_myUITexture.alpha = 1.0f;
			enabled = false;
		}
	}
}
