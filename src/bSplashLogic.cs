/*
 * Runs one splash screen: it holds for stayTime, then raises _SliceAmount by fadeOutFactor per
 * second until it passes 1. At that point it enables the next splash if triggerNext is set;
 * otherwise it fires the fireworks and requests the main scene. In both cases it destroys its own
 * object. A splash with no triggerNext also schedules preMenuSFX two seconds ahead in DSP time,
 * muted per the stored flag.
 */
using UnityEngine;

public class bSplashLogic : MonoBehaviour 
{
	public AudioSource fireworksSoundFX;
	public bTestParticles particlesleft;
	public bTestParticles particlesright;
	
	private float m_currTimeElapsed;
	
	public bSplashLogic triggerNext;
	
	public float stayTime = 2.0f;
	public float fadeOutFactor = 1.0f;
	
	private float m_mySliceAmount;
	
	private bool m_triedToLoadMainLevel;
	
	public AudioSource preMenuSFX;

	// Use this for initialization
	void Start()	
	{		
		//get the mute state
		GlobalData.g_audioIsMute = PlayerPrefs.GetInt("GemBand_IsMute", 0);
		
		m_currTimeElapsed = 0.0f;
		
		// for pre-menu
		if (triggerNext == null && preMenuSFX != null)
		{
			preMenuSFX.mute = (GlobalData.g_audioIsMute > 0) ? true : false;
			preMenuSFX.PlayScheduled(AudioSettings.dspTime + 2);
		}
	}

	// Update is called once per frame
	void Update()	
	{
		if(m_currTimeElapsed < stayTime)
		{
			m_currTimeElapsed += Time.deltaTime;
		}
		else
		{
			
			// At fadeOutFactor 1, the fade takes one second after the hold.
			m_mySliceAmount += Time.deltaTime * fadeOutFactor;
			
			if(m_mySliceAmount > 1.0f)
			{
				m_mySliceAmount = 1.0f;
				
				if(triggerNext != null)
				{
					triggerNext.enabled = true;
				}
				else
				{
					if(particlesleft)
					{
						fireworksSoundFX.Play();
						particlesleft.ActivateParticles = true;
					}
					if(particlesright)
					{
						particlesright.ActivateParticles = true;
					}
					GlobalData.g_NextScene = Schemata.SCENE.e_MAIN;
				}
			
				DestroyImmediate(this.gameObject);
				return;
			}
			
			renderer.material.SetFloat("_SliceAmount", m_mySliceAmount);
		}
	}
}
