using UnityEngine;

/// <summary>
/// Grows a sprite's fill each frame until it passes GlobalData.g_health, tinting it between the
/// health colours.
/// </summary>
public class bIncreaseFillAmount : MonoBehaviour 
{
	public float speed = 5.0f;
	
	public bShowHealth showHealth;
	
	UISprite m_myUISprite = null;
	
	void Start() 
	{
		m_myUISprite = GetComponent<UISprite>();
		if(!m_myUISprite)
		{
			Debug.LogError("missing UISprite");
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		m_myUISprite.fillAmount += speed * Time.smoothDeltaTime;
		
		// A negative speed drives the fill towards zero, which stops the script.
		if(m_myUISprite.fillAmount < 0.01f) // epsilon
		{
			enabled = false; // triggered at the start of scene.
		}
		else if(m_myUISprite.fillAmount > GlobalData.g_health)
		{
			enabled = false;
		}
		
		// Colour is linear in fill: fill 0 gives minColor and fill 1 gives minColor plus
		// colorDiff.
		m_myUISprite.color = showHealth.minColor + m_myUISprite.fillAmount*(showHealth.colorDiff);
	}
}
