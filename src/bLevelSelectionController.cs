using UnityEngine;

public class bLevelSelectionController : MonoBehaviour
{		
	public UILabel nguiPrintTitleLabel;
	public GameObject selectionHighlight;
	public AudioSource[] previews; // must be 8 in size
	public AudioSource clickFX;
	public UISprite[] stars;
	public UILabel rotyLabel;
	public UILabel cursorLabel;
	public bNoteManager noteManager;
	public bMenuButtons menuButtons;
	
	public string[] levelName;
	
	public Vector2 selectBoxNormalizedMin = new Vector2(0.31f, 0.39f);
	public Vector2 selectBoxNormalizedMax = new Vector2(0.67f, 0.87f);
	
	public float snapMultipler = 5.0f;
	public float snapAdder = 0.5f;
	
	public float mouseDragAdder = 10.0f;
	
	public float mouseDragTorqueMultiplier = 30.0f;
	
	public int m_starsAwarded = 0;
	private Vector3 lastMousePos;
	private Vector3 deltaMouse;
		
	private float mouseSwipeThreshold = 1.0f;
	private float mouseSwipeTimeFactor = 16.0f;
	private float touchSwipeThreshold = 8.0f;
	
	private Vector3 m_tempVec = Vector3.zero;
	
	private string m_prevFileName;
	
	private Vector2 m_normalizedMouseOrCursorPos = Vector2.zero;
	
	private float m_touchDownRotY = 0.0f;
	private bool m_isMouseOrTouchDown = false;
	
	private float[] m_snapAngles = {  0.0f ,
								  22.5f,
								  45.0f,
								  67.5f,
								  90.0f,
								  112.5f,
		   						  135.0f,
		   						  157.5f,
								  180.0f,
								  202.5f,
								  225.0f,
							      247.5f,
								  270.0f,
								  292.5f,
								  315.0f,
								  337.5f,
								  360.0f
	};
	
	
	public void SetPrevFileNameEmpty()
	{
		m_prevFileName = string.Empty;
	}
	
	public void StarsReverse()
	{
		selectionHighlight.SetActive(false);
		
		for(int i = 0; i < 5; ++i)
		{
			stars[i].gameObject.GetComponent<TweenPosition>().PlayReverse();
			stars[i].MarkAsChanged();
			stars[i].gameObject.GetComponent<TweenColor>().PlayReverse();
			stars[i].gameObject.GetComponent<TweenAlpha>().PlayReverse();
		}	
	}
	
	float RoundToNearest(float y, out int indexSaved)
	{
		indexSaved = 0;
		float minDist = Mathf.Abs(y - m_snapAngles[0]);
		
		for(int i = 1; i < 17; ++i)
		{
			float newDist = Mathf.Abs(y - m_snapAngles[i]);
			if(newDist < minDist)
			{
				minDist = newDist;
				indexSaved = i;
			}
		}
		
		return m_snapAngles[indexSaved];
	}
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	void ResetSongChange()
	{
		GlobalData.g_nextSong = GlobalData.g_prevSong = false;
	}
	
	public void UpdateTitle()
	{
		if(GlobalData.g_Filename == "BarcarolleMeta")
		{
			nguiPrintTitleLabel.text = "Barcarolle (Remix)\nPyotr Tchaikovsky\nAlex Rowan";
		}
		else if(GlobalData.g_Filename == "InTheHallOfTheMountainKingMeta")
		{
			nguiPrintTitleLabel.text = "In The Hall Of The Mountain King (Remix)\nEdvard Greig\nAlex Rowan";
		}
		else if(GlobalData.g_Filename == "MechtropolyMeta")
		{
			nguiPrintTitleLabel.text = "Mechtropoly\nAlex Rowan";
		}
		else if(GlobalData.g_Filename == "TowerTrebleMeta")
		{
			nguiPrintTitleLabel.text = "Tower Treble\nDana Miller";
		}
		else if(GlobalData.g_Filename == "Level2Meta")
		{
			nguiPrintTitleLabel.text = "Level Two\nDana Miller";
		}
		else if(GlobalData.g_Filename == "ReverieMeta")
		{
			nguiPrintTitleLabel.text = "Reverie (Remix)\nClaude Debussy\nAlex Rowan";
		}
		else if(GlobalData.g_Filename == "AndroidsDaydreamMeta")
		{
			nguiPrintTitleLabel.text = "Android's Daydream\nAlex Rowan";
		}
		else if(GlobalData.g_Filename == "EclipseMeta")
		{
			nguiPrintTitleLabel.text = "Eclipse\nSam Carter\nAlex Rowan";
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// not in transition from menu buttons
		if(GlobalData.g_CurrScene != Schemata.SCENE.e_LEVEL || GlobalData.g_NextScene != Schemata.SCENE.e_LEVEL)
		{
			return;
		}
		
		if(GlobalData.g_nextSong || GlobalData.g_prevSong)
		{
			if(GetComponent<iTween>())
			{
				return;
			}
						
			Vector3 _currRot = new Vector3(0, transform.localEulerAngles.y, 0);
			_currRot.y += GlobalData.g_prevSong ? 22.5f : -22.5f;			
			
			iTween.RotateTo(gameObject, iTween.Hash("rotation", _currRot, "time", GlobalData.g_swipeTime, "oncomplete", "ResetSongChange", "oncompletetarget", gameObject, "name", "rotatingCovers"));
			
			StarsReverse();
			
			return;
		}
		
		m_isMouseOrTouchDown = Input.GetMouseButton(0); // "Down" only works for non persistent frame - may be missed
		
		if(Input.GetMouseButtonDown(0))
		{
			/* mouse */
			lastMousePos = Input.mousePosition;
			
			m_isMouseOrTouchDown = true;
			m_touchDownRotY = transform.rotation.eulerAngles.y;
		}
		else if(Input.GetMouseButton(0))
		{
			deltaMouse = Input.mousePosition - lastMousePos;
			if(Mathf.Abs(deltaMouse.x) >= mouseSwipeThreshold)
			{
				#if UNITY_IPHONE || UNITY_ANDROID
				rigidbody.AddTorque((-Vector3.up)*(mouseDragTorqueMultiplier*deltaMouse.x + mouseDragAdder)*Time.smoothDeltaTime);
				#else
				// go faster for desktop
				rigidbody.AddTorque((-Vector3.up)*(mouseDragTorqueMultiplier*deltaMouse.x + mouseDragAdder)*mouseSwipeTimeFactor*Time.smoothDeltaTime);
				#endif
			}
			
			lastMousePos = Input.mousePosition;
			
			m_isMouseOrTouchDown = true;
		}
		
		if(Input.GetMouseButtonUp(0))
		{			
			float _touchUpRotY = transform.rotation.eulerAngles.y;
			
			// this version doesn't really work! sometimes the covers doesn't stop rotating but the mouse is not held down, hence it is triggered by another smaller swipe in a specific area!	
			if(Mathf.Abs(_touchUpRotY - m_touchDownRotY) < 0.5f) // arbitrary
			{
				m_normalizedMouseOrCursorPos.x = Input.mousePosition.x / Screen.width;
				m_normalizedMouseOrCursorPos.y = Input.mousePosition.y / Screen.height;
				
				// show debug
				cursorLabel.text = m_normalizedMouseOrCursorPos.ToString("f3");
				
			
				if(selectBoxNormalizedMin.x < m_normalizedMouseOrCursorPos.x &&
				   m_normalizedMouseOrCursorPos.x < selectBoxNormalizedMax.x &&
				   selectBoxNormalizedMin.y < m_normalizedMouseOrCursorPos.y &&
				   m_normalizedMouseOrCursorPos.y < selectBoxNormalizedMax.y)
				{
					int indexSaved = 0;
					RoundToNearest(transform.rotation.eulerAngles.y, out indexSaved);
					
					if(indexSaved == 17)
					{
						indexSaved = 0;
					}
					indexSaved %= 8;
										
					GlobalData.g_Filename = levelName[indexSaved];
					
					for(int i = 0; i < 5; ++i) // adjust stars back and go back needs it
					{
						stars[i].alpha = 1f;
						stars[i].gameObject.GetComponent<TweenAlpha>().PlayReverse();
					}
					
					GlobalData.g_NextScene = Schemata.SCENE.e_GAME;
					GlobalData.g_inTransition = true;
					
					menuButtons.AnimateDownButtons(3, true);
					
					// volumeTo
					for(int i = 0; i < 8; ++i)
					{
						iTween.AudioTo(previews[i].gameObject, 0f, 1f, 1f);
					}
					
					if(!clickFX.isPlaying)
					{
						clickFX.Play();
					}
		
					selectionHighlight.SetActive(false);				
					
					UpdateTitle();
					
					noteManager.StartGame();
					
					return;
				}				
			}
		}
		
		if(!m_isMouseOrTouchDown) // if mouse isn't down we want to snap it, otherwise, its free!
		{
			int indexSaved = 0;
			float snappedAngle = RoundToNearest(transform.rotation.eulerAngles.y, out indexSaved);
			
			float deltaRot = snappedAngle - transform.rotation.eulerAngles.y;
			
			if(Mathf.Abs(deltaRot) < 1.0f && GlobalData.g_CurrScene == Schemata.SCENE.e_LEVEL && GlobalData.g_NextScene != Schemata.SCENE.e_GAME)
			{
				if(!selectionHighlight.activeSelf)
				{
					selectionHighlight.SetActive(true);
					selectionHighlight.GetComponent<UISprite>().alpha = 0f;
				}
			}
		
			m_tempVec.y = ((deltaRot*snapMultipler)+snapAdder)*Time.smoothDeltaTime;
			transform.Rotate(m_tempVec);
				
			if(indexSaved == 17)
			{
				indexSaved = 0;
			}
			indexSaved %= 8;
			
			GlobalData.g_Filename = levelName[indexSaved];
			
			if(m_prevFileName != GlobalData.g_Filename) // song has changed
			{				
				for(int i = 0; i < 8; ++i)
				{
					if(i != indexSaved)
					{
						iTween.AudioTo(previews[i].gameObject, 0f, 1f, 1f);
					}
				}
				
				if(previews[indexSaved].gameObject.GetComponent<iTween>())
				{
					DestroyImmediate(previews[indexSaved].gameObject.GetComponent<iTween>());
				}
				
				previews[indexSaved].mute = GlobalData.g_audioIsMute > 0 ? true : false; // we dont store state, only audio volume, so we sneak in a check to see if we hit the mute button
				previews[indexSaved].volume = 1f;
				previews[indexSaved].Play();
				
				m_prevFileName = GlobalData.g_Filename;
				
				// cache stars
				m_starsAwarded= PlayerPrefs.GetInt(GlobalData.g_Filename, 0);
			}
			
			for(int i = 0; i < m_starsAwarded; ++i)
			{
				stars[i].gameObject.GetComponent<TweenPosition>().PlayForward();
				stars[i].MarkAsChanged();
				stars[i].gameObject.GetComponent<TweenColor>().PlayForward();
				stars[i].gameObject.GetComponent<TweenAlpha>().PlayForward();
			}
			for(int i = m_starsAwarded; i < 5; ++i)
			{
				stars[i].gameObject.GetComponent<TweenPosition>().PlayForward();
				stars[i].MarkAsChanged();
				stars[i].gameObject.GetComponent<TweenColor>().PlayReverse();
				stars[i].gameObject.GetComponent<TweenAlpha>().PlayForward();
			}
		}
		else
		{
			StarsReverse();
		}
		
		
		rotyLabel.text = transform.rotation.eulerAngles.y.ToString("f3");
	}
}
