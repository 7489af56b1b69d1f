/*
 * Lowers the attached UILabel's alpha by fadeSpeed per second every frame, and offers two iTween
 * effects, a punch scale and a small position shake, each lasting half a second.
 */
using UnityEngine;

public class bLabelFade : MonoBehaviour 
{
	UILabel m_myLabel = null;
	public float fadeSpeed = 1.0f;	
	
	public void TweenScaleMe()
	{
		iTween.PunchScale(gameObject, new Vector3(1.005f, 1.005f, 1.0f),0.5f);
	}
	
	public void TweenShakeMe()
	{
		iTween.ShakePosition(gameObject, new Vector3(0.02f, 0.02f, 0.0f), 0.5f);
	}
	
	void Start() 
	{
		m_myLabel = GetComponent<UILabel>();
		if(!m_myLabel)
		{
			Debug.LogError("bLabelFade: missing UILabel");
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		m_myLabel.alpha -= fadeSpeed*Time.smoothDeltaTime;
	}
}
