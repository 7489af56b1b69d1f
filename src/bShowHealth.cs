/*
 * Eases the health bar sprite toward GlobalData.g_health and ties music, effects and tip sprites
 * to it. While updates are blocked, the tips shrink back to 32 wide; during a transition nothing
 * is done. When the fill falls under float.Epsilon, the lose sequence is staged: disco visuals
 * fade, the ball hides, and the track fades and slows until EndMusic stops it. The win/lose scene
 * is then requested. Otherwise health regenerates, and below half fill the track pitch drops, a
 * warning label shakes and a low-health sound repeats on a cooldown.
 */
using UnityEngine;
using System.Collections;
using Schemata;

public class bShowHealth : MonoBehaviour
{
	public float followSpeed = 20.0f;
	public Color minColor = Color.red;
	public Color maxColor = Color.green;
	/// <summary>
	/// Start recomputes this from maxColor minus minColor, replacing any inspector value.
	/// </summary>
	public Color colorDiff = new Color();
	public AudioSource lowHPSoundFX;
	public GameObject DiscoBall;
	public Transform hidingPosition;
	public ParticleSystem rain2;
	public ParticleSystem bgSparkles;
	public GameObject DiscoBallArtifact;
	public bLabelFade labelCarefulFade;
	public UISprite[] tips;
	public AudioSource loseSoundFX_Whoosh;
	public AudioSource loseSoundFX_Scratch;
	public AudioSource mainTrack;
	
	private UISprite m_myUISprite;
	
	private float m_lowHPSoundCooldown = 0.0f;
	/// <summary>
	/// Seconds between repeats of the low-health sound.
	/// </summary>
	private float m_lowHPSoundTimeThreshold = 3.0f;
	
	private Color bgColorDiff = new Color();
	private Color bgTargetColor = new Color();

	// Use this for initialization
	void Start()
	{
		m_myUISprite = GetComponent<UISprite>();
		
		if(!m_myUISprite)
		{
			Debug.LogError("missing UISprite");
		}
		
		colorDiff = (maxColor - minColor);
		
		m_myUISprite.fillAmount = 0.0f;
	}
	
	void EndMusic()
	{
		// Called by name through iTween's oncomplete when the 4 second audio fade ends.
		mainTrack.Stop();
	}

	// Update is called once per frame
	void Update()
	{
		if (!GlobalData.CanRunUpdate())
		{
			// The width shrinks by one unit per frame down to 32, and the collider radius stays
			// fixed at 16.
			float minWidth = 32;
			foreach (UISprite item in tips)
			{
				if (item.width > minWidth)
					item.width -= 1;

				item.GetComponent<CircleCollider2D>().radius = 16;
			}
			return;
		}
		else if (GlobalData.g_inTransition)
		{
			return;
		}
		
		// Setting the fill to 2*float.Epsilon makes this check fail on the next frame, unless the
		// fill is changed elsewhere.
		if(m_myUISprite.fillAmount < float.Epsilon)
		{
			// LOSE!!!
			m_myUISprite.fillAmount = 2.0f * float.Epsilon;
			// fadeout background
			foreach (bDiscoSpectrumFadeIn item in DiscoBallArtifact.GetComponentsInChildren<bDiscoSpectrumFadeIn>(true))
			{
				// Each disco fade component, inactive ones included, is re-armed with no delay and
				// a negative speed from 0.5 alpha toward 0.
				item.enabled = true;
				item.initialDelay = 0.0f;
				item.fadeInSpeed = -2.0f;
				item.initialAlpha = 0.5f;
				item.targetFinalAlpha = 0.0f;
				item.MyInit();
			}

			// move disco ball out
			iTween.MoveTo(DiscoBall, hidingPosition.position, 1.0f);

			// disable fx
			rain2.enableEmission = false;
			bgSparkles.Stop();

			// camera shake
			iTween.ShakePosition(Camera.main.gameObject, new Vector3(0.05f, 0.05f, 0.0f), 1.0f);

			// volume down 4 sec
			Hashtable args = new Hashtable();
			// Over 4 seconds the track goes to silence at half pitch, then EndMusic is called on
			// this object.
			args.Add("volume", 0.0f);
			args.Add("pitch", 0.5f);
			args.Add("time", 4.0f);
			args.Add("oncomplete", "EndMusic");
			args.Add("oncompletetarget", gameObject);
			iTween.AudioTo(mainTrack.gameObject, args);

			// sfx
			loseSoundFX_Whoosh.Play();
			loseSoundFX_Scratch.Play();

			// turn off level
			GlobalData.g_NextScene = SCENE.e_WINLOSE;

			return;
		}
		
		// Eases the fill toward health. With followSpeed 20 and a 1/60 s smooth delta, each frame
		// closes a third of the gap.
		m_myUISprite.fillAmount += ((GlobalData.g_health - m_myUISprite.fillAmount) * followSpeed * Time.smoothDeltaTime);

		// Linear blend, so a fill of 0.5 sits midway between minColor and maxColor.
		m_myUISprite.color = minColor + (m_myUISprite.fillAmount * colorDiff);
		
		// shake if dropping
		if (m_myUISprite.fillAmount > GlobalData.g_health && GlobalData.g_health < 0.5f)
		{
			iTween.ShakePosition(m_myUISprite.gameObject, new Vector3(0.0f, 0.0f, 0.03f), 0.2f);
		}

		// Regeneration is added to the global health, not to the bar; the bar follows it on the
		// next frame.
		GlobalData.g_health += GlobalData.g_GAIN_PER_SEC * Time.deltaTime;
		
		// don't allow it to reach 0
		m_myUISprite.fillAmount = Mathf.Clamp(m_myUISprite.fillAmount, 0.0f, 0.99f);

		// lower audio pitch if low
		if (m_myUISprite.fillAmount < 0.5f)
		{
			m_lowHPSoundCooldown -= Time.deltaTime;
			// The warning shows only while health is below the fill, that is, while the bar is
			// still falling.
			if (GlobalData.g_health < m_myUISprite.fillAmount)
			{
				// show careful label
				labelCarefulFade.gameObject.GetComponent<UILabel>().alpha = 1.0f;
				labelCarefulFade.TweenShakeMe();
				
				// play low health SFX once every (n) seconds
				if (m_lowHPSoundCooldown <= 0.0f)
				{
					// The cooldown ticks in both branches, so while health keeps dropping under
					// half the sound repeats every m_lowHPSoundTimeThreshold seconds.
					m_lowHPSoundCooldown = m_lowHPSoundTimeThreshold;
					if (!lowHPSoundFX.isPlaying)
					{
						lowHPSoundFX.Play();
					}
				}
			}
			
			// Pitch is 0.7 at an empty bar and reaches 1.0 at fill 0.5, matching the other branch.
			mainTrack.pitch = 0.6f * m_myUISprite.fillAmount + 0.7f;
		}
		else
		{
			mainTrack.pitch = 1.0f;
			m_lowHPSoundCooldown -= Time.deltaTime;
		}

		// shrink or grow tips according to pitch
		{
			float minWidth = 32;
			// The target width is 32 divided by pitch cubed. Pitch 1 gives 32, and pitch 0.8 gives
			// 62 (62.5 truncated).
			int newWidth = (int)(minWidth / (mainTrack.pitch * mainTrack.pitch * mainTrack.pitch));
			foreach(UISprite item in tips)
			{
				// Widths step one unit per frame toward the target, and the collider radius
				// follows at half the width.
				if (item.width < newWidth)
					item.width += 1;
				else if (item.width > newWidth)
					item.width -= 1;
				
				item.GetComponent<CircleCollider2D>().radius = item.width * 0.5f;
			}
		}
	}
}
