/*
 * Mirrors a UI button's pressed state into the shared GlobalData.g_input and g_activeLanes slot
 * chosen by globalInputIndex, and switches the object's particle emission to match. OnPress stores
 * the state, sets the sprite alpha to the button's pressed or default alpha, caches this object as
 * the last pressed and calls the menu's ButtonPress. Update recomputes the slot every frame,
 * counting it pressed while a press is held or while the TweenColor's target equals the button's
 * pressed color.
 */
using UnityEngine;

public class bGlobalInputOnButtonPress : MonoBehaviour 
{
	/***********************************************************/
	/***********************  Members **************************/
	/***********************************************************/
	
	// inspector settings
	public int globalInputIndex;
	
	public bMenuButtons menuButtonsScript = null;
	
	public UISprite buttonTip;
	public Color buttonTipColorOn;
	public Color buttonTipColorOff;

	// private variables
	private UISprite m_myUISprite = null;
	private UIButton m_myUIButton = null;
	private TweenColor m_myTweenColor = null;
		
	private bool m_isPressedByMessage = false;
		
	public float buttonTipeTransitionTime = 0.03f;
		
	/***********************************************************/
	/***********************  Functions ************************/	
	/***********************************************************/
	public void OnPress(bool isDown)
	{
		// One assignment keeps the local flag and the global slot equal.
		m_isPressedByMessage = GlobalData.g_input[globalInputIndex] = isDown;
		
		if(m_isPressedByMessage)
		{
			m_myUISprite.alpha = m_myUIButton.pressed.a;
		}
		else
		{
			m_myUISprite.alpha = m_myUIButton.defaultColor.a;
		}
		
		// cache item
		GlobalData.g_keyPressObject = gameObject;
		
		// change sprite
		menuButtonsScript.ButtonPress();
	}
	
	/// <summary>
	/// OnPress and Update read these, so UIButton, TweenColor and UISprite must be on the same
	/// object.
	/// </summary>
	public void Start()
	{
		m_myUIButton = GetComponent<UIButton>();
		m_myTweenColor = GetComponent<TweenColor>();
		m_myUISprite = GetComponent<UISprite>();
	}
	
	public void Update()
	{		
		// bool GlobalData.g_input[] = true if member was pressed by message or manually clicked with mouse
		GlobalData.g_input[globalInputIndex] = m_isPressedByMessage || (m_myTweenColor.to == m_myUIButton.pressed);
		
		particleSystem.enableEmission = GlobalData.g_input[globalInputIndex];
		
		// also update active lanes here
		GlobalData.g_activeLanes[globalInputIndex] = GlobalData.g_input[globalInputIndex];
	}
}
