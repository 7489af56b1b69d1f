/*
 * Runs the seven-button menu bar of a rhythm game across its scenes: main menu, level selection,
 * credits, how-to-play, game, pause and win/lose. Update compares GlobalData.g_PrevScene with
 * g_CurrScene and, on each frame where they differ, hides the last scene's objects and sets up the
 * current one. ButtonPress turns the pressed object's layer into a button index and hands it to a
 * per-scene handler, which usually writes GlobalData.g_NextScene. AnimateDownButtons then slides
 * the buttons off in a ripple from that index, and AnimateUpButtons gives each one the icon for
 * g_NextScene and moves it back. The buttonReady flags and GlobalData.g_inTransition together
 * block input until every button has returned.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class bMenuButtons : MonoBehaviour {

	public AudioSource cheeringEndJingle;
	public ParticleSystem bgFireworks;
	public UITexture howToPlayUITexture;
	public bLevelSelectionController levelSelectionController;
	/// <summary>
	/// Five star sprites shown on the level selection screen; all loops here index 0 to 4.
	/// </summary>
	public UISprite[] stars;
	/// <summary>
	/// Five result stars on the win/lose screen; the first star-count entries are coloured white
	/// and the rest grey.
	/// </summary>
	public UISprite[] winlose_stars;
	public GameObject countdownObj;
	public ParticleSystem rain2;
	public ParticleSystem bgSparkles;
	public iTween.EaseType levelSelectionEaseType;
	public float levelSelectionTweenScaleTime = 1.0f;
	public UILabel creditsParentLabel;
	public AudioSource clickMenuSoundFX;
	public bNoteManager noteManager;
	public GameObject levelSelectionRoot;
	/// <summary>
	/// Seven menu buttons, assumed by every fixed loop of seven; each sits on its own layer counted
	/// up from "Lane1".
	/// </summary>
	public UISprite[] buttons;
	/// <summary>
	/// Icon sprite for each button, matched to buttons by index; a disabled icon makes ButtonPress
	/// ignore that button.
	/// </summary>
	public UISprite[] icon;
	public UISprite pauseButton;
	public UISprite progressBar;
	public UISprite progressIndicator;
	public UISprite healthBar;
	public GameObject DiscoBall;
	public GameObject DiscoBallArtifact;
	public GameObject location;
	public GameObject WinLocation;
	public GameObject WinLocation2;
	public GameObject MenuParticle;
	public UITexture title;
	public UILabel winLoseLabel;
	public UILabel HighScoreLabel;
	/// <summary>
	/// Per-scene tables of icon sprite names, indexed by button; any entry containing "-" hides the
	/// icon and turns off that button's collider.
	/// </summary>
	public string[] menu;
	public string[] level;
	public string[] credit;
	public string[] winlose;
	public string[] pause;

	/// <summary>
	/// Layer number of "Lane1"; GetIndex subtracts it from an object's layer to get the button
	/// index.
	/// </summary>
	int layerInitial;
	/// <summary>
	/// Rest positions of the seven buttons, captured in Start, that AnimateUpButtons moves them
	/// back to.
	/// </summary>
	List<Vector3> mOriginalPos = new List<Vector3> (7);
	iTween.EaseType mEaseType = iTween.EaseType.easeInOutCubic;
	/// <summary>
	/// 1 means the button is at rest and 0 means a tween is moving it; AllButtonReady needs all
	/// seven set to 1.
	/// </summary>
	short[] buttonReady = {1,1,1,1,1,1,1};
	/// <summary>
	/// Start-up positions that later scenes tween or snap back to.
	/// </summary>
	Vector3 DiscoOriginalPos;
	Vector3 ArtifactsOriginalPos;
	Vector3 WinLoseLabelOrginPos;
	Vector3 HighScoreLabelOriginPos;

	/// <summary>
	/// Guards against queueing the resume sound twice; PlaySoundAfterDelay sets it and
	/// PauseButtonPressed clears it.
	/// </summary>
	bool resumeThreadStarted = false;
	Coroutine resumeThread;
	/// <summary>
	/// Sets the flag before the delay so a second resume press during the wait does not start
	/// another copy. PauseButtonPressed stops a pending wait and clears the flag again.
	/// </summary>
	IEnumerator PlaySoundAfterDelay(AudioSource audioSource, float delay)
	{
		resumeThreadStarted = true;
		if (audioSource == null)
		{
			yield break;
		}
		yield return new WaitForSeconds(delay);
		// Mute is read when the sound starts, not when it was queued, so toggling mute during the
		// wait still counts.
		audioSource.mute = (GlobalData.g_audioIsMute > 0)? true: false;
		audioSource.Play();
	}
	// Use this for initialization
	void Start () {
		// Caches layers and positions before any tween moves them, since later code always returns
		// objects to these values.
		layerInitial = LayerMask.NameToLayer("Lane1");
		DiscoOriginalPos = DiscoBall.transform.position;
		ArtifactsOriginalPos = DiscoBallArtifact.transform.position;
		WinLoseLabelOrginPos = winLoseLabel.gameObject.transform.position;
		HighScoreLabelOriginPos = HighScoreLabel.gameObject.transform.position;

		// Reads exactly seven buttons; a shorter buttons array throws here.
		for(int i = 0; i < 7; ++i){
			mOriginalPos.Add(buttons[i].gameObject.transform.position);
		}

		progressBar.alpha = 1.0f;
		// Forces full alpha, then plays the fade backwards so the progress bar fades out from a
		// known start.
		progressBar.gameObject.GetComponent<TweenAlpha>().PlayReverse();
		progressIndicator.gameObject.SetActive(false);
		// Ripples out from the middle button with the down-only variant, so each button is
		// deactivated by DisableButton when it finishes; ActivateMenu brings them back on the
		// first arrival from the splash scene.
		AnimateDownButtons(3, false);
	}

	/// <summary>
	/// Clears whatever the last scene showed: the level root shrinks to zero and is deactivated
	/// when the tween ends, labels, title, menu particles and pause button are hidden, and a speed
	/// of -3 drains the health bar.
	/// </summary>
	void DisableAllSceneObjects(){
		Hashtable parameters = new Hashtable();
		parameters.Add("scale", Vector3.zero);
		parameters.Add("easetype", levelSelectionEaseType);
		parameters.Add("time", levelSelectionTweenScaleTime);
		parameters.Add("oncomplete","OnCompleteDisableObject");
		parameters.Add("oncompletetarget", this.gameObject);
		iTween.ScaleTo(levelSelectionRoot,parameters);
		winLoseLabel.gameObject.SetActive(false);
		HighScoreLabel.gameObject.SetActive(false);

		title.gameObject.SetActive(false);
		MenuParticle.particleSystem.enableEmission = false;
		MenuParticle.SetActive(false);
		pauseButton.gameObject.SetActive(false);
		progressBar.alpha = 1.0f;
		progressBar.gameObject.GetComponent<TweenAlpha>().PlayReverse();
		healthBar.gameObject.GetComponent<bIncreaseFillAmount>().enabled = true;
		healthBar.gameObject.GetComponent<bIncreaseFillAmount>().speed = -3.0f;
		progressIndicator.gameObject.SetActive(false);
	}

	void SetPauseButtonActive(){
		pauseButton.gameObject.SetActive(true);
	}

	// Update is called once per frame
	void Update () {

		// Escape works as the pause button, but only during play.
		if(GlobalData.g_CurrScene == Schemata.SCENE.e_GAME && Input.GetKeyUp(KeyCode.Escape)){
			PauseButtonPressed();
		}

		// This class never writes either scene value, so the block runs on every frame in which
		// they differ.
		if (GlobalData.g_PrevScene != GlobalData.g_CurrScene) {
		
			// Nothing has been shown yet when leaving the splash scene, so there is nothing to
			// hide.
			if (GlobalData.g_PrevScene != Schemata.SCENE.e_SPLASH)
			{
				DisableAllSceneObjects();
			}
			
			switch(GlobalData.g_CurrScene){
			case Schemata.SCENE.e_MAIN:
				ActivateMenu();
				break;
			case Schemata.SCENE.e_LEVEL:
				ObjectsInLevelSelection();
				break;
			case Schemata.SCENE.e_GAME:
				// Coming straight from level selection, the pause button appears at once; from any
				// other scene, such as a resume or restart, it appears after two seconds.
				if (GlobalData.g_PrevScene == Schemata.SCENE.e_LEVEL)
				{
					SetPauseButtonActive();
				}else{

					Invoke("SetPauseButtonActive", 2);
				}
				progressBar.gameObject.SetActive(true);
				// Starts the progress bar at zero alpha so the forward tween fades it in.
				progressBar.alpha = 0;
				progressBar.gameObject.GetComponent<TweenAlpha>().PlayForward();
				healthBar.gameObject.GetComponent<bIncreaseFillAmount>().enabled = true;
				healthBar.gameObject.GetComponent<bIncreaseFillAmount>().speed = 0.5f;
				progressIndicator.gameObject.SetActive(true);
				// Mutes this object's menu music while a song is being played.
				audio.mute = true;
				break;
			case Schemata.SCENE.e_WINLOSE:
				ActivateWinLose();
				break;
			case Schemata.SCENE.e_PAUSE:
				ActivatePause();
				break;
			default:
				break;
			}
		}
	}

	/// <summary>
	/// True only when no button is mid-tween; ButtonPress uses it to reject presses during a
	/// ripple.
	/// </summary>
	bool AllButtonReady(){
		for (int i = 0; i < 7; ++i) {
			if(buttonReady[i] == 0){
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// If "Lane1" were layer 8, a button on layer 11 would give index 3; a layer below "Lane1"
	/// gives a negative index.
	/// </summary>
	int GetIndex(int layer){
		return layer - layerInitial;
	}

	/// <summary>
	/// Moves the disco ball aside, fades the spectrum children from 0.5 to 0 alpha at speed -2,
	/// then grows the level root from its current scale to 1.
	/// </summary>
	void ObjectsInLevelSelection(){
		rain2.Stop();
		rain2.gameObject.SetActive(false);
		iTween.MoveTo(DiscoBall.gameObject, location.transform.position,1.5f);
		bDiscoSpectrumFadeIn[] discoFadeIns = DiscoBallArtifact.GetComponentsInChildren<bDiscoSpectrumFadeIn>(true);
		foreach (bDiscoSpectrumFadeIn discoFadeIn in discoFadeIns) 
		{
			discoFadeIn.enabled = true;
			discoFadeIn.initialDelay = 0.0f;
			discoFadeIn.fadeInSpeed = -2.0f;
			discoFadeIn.initialAlpha = 0.5f;
			discoFadeIn.targetFinalAlpha = 0.0f;
			discoFadeIn.MyInit();
		}

		levelSelectionRoot.SetActive (true);

		Hashtable parameters = new Hashtable();
		parameters.Add("scale", new Vector3(1.0f,1.0f,1.0f));
		parameters.Add("time", levelSelectionTweenScaleTime);
		parameters.Add("easetype", levelSelectionEaseType);
		iTween.ScaleTo(levelSelectionRoot,parameters);
	}

	/// <summary>
	/// iTween completion callback, called by name once the shrink tween ends so the root is hidden
	/// only after it has reached zero scale.
	/// </summary>
	void OnCompleteDisableObject(){
		levelSelectionRoot.SetActive(false);
	}

	/// <summary>
	/// Shows the main menu: music, title, particles and disco ball return, the spectrum fades back
	/// in after a one-second delay, and the level root and song previews fade away.
	/// </summary>
	void ActivateMenu(){
		rain2.Stop();
		rain2.gameObject.SetActive(false);
		// Removes any iTween still running on this object, such as an earlier volume fade, so it
		// cannot override the volume set below.
		if (audio.gameObject.GetComponent<iTween>()){
			DestroyImmediate(audio.gameObject.GetComponent<iTween>());
		}

		audio.mute = (GlobalData.g_audioIsMute > 0)? true: false;
		// From splash the music starts at full volume; from credits or how-to-play it is left as
		// it was; from any other scene it fades in from 0 to 1 over one second.
		if (GlobalData.g_PrevScene == Schemata.SCENE.e_SPLASH){
			audio.volume = 1.0f;
			audio.Play();
		}else{
			if (GlobalData.g_PrevScene != Schemata.SCENE.e_CREDITS && GlobalData.g_PrevScene != Schemata.SCENE.e_HOWTOPLAY){
				audio.volume = 0;
				iTween.AudioTo(gameObject, 1.0f, 1.0f, 1.0f);
			}
		}

		// Fades eight song previews to silence, so previews must hold at least eight entries.
		for (int i = 0; i < 8; ++i)
		{
			iTween.AudioTo(levelSelectionController.previews[i].gameObject, 0.0f, 1.0f, 1.0f);
		}

		Hashtable parameters = new Hashtable();
		parameters.Add("scale", Vector3.zero);
		parameters.Add("time", levelSelectionTweenScaleTime);
		parameters.Add("easetype", levelSelectionEaseType);
		parameters.Add("oncomplete","OnCompleteDisableObject");
		parameters.Add("oncompletetarget", this.gameObject);
		iTween.ScaleTo(levelSelectionRoot, parameters);

		DiscoBall.SetActive(true);
		title.gameObject.SetActive(true);

		MenuParticle.SetActive(true);
		MenuParticle.particleSystem.enableEmission = true;

		iTween.MoveTo(DiscoBall.gameObject, DiscoOriginalPos,1.5f);
		iTween.MoveTo(DiscoBallArtifact.gameObject, ArtifactsOriginalPos,1.5f);
		
		bDiscoSpectrumFadeIn[] discoFadeIns = DiscoBallArtifact.GetComponentsInChildren<bDiscoSpectrumFadeIn>(true);
		foreach (bDiscoSpectrumFadeIn discoFadeIn in discoFadeIns) 
		{
			discoFadeIn.enabled = true;
			discoFadeIn.initialDelay = 1.0f;
			discoFadeIn.fadeInSpeed = 0.5f;
			discoFadeIn.initialAlpha = 0.0f;
			discoFadeIn.targetFinalAlpha = 0.5f;
			discoFadeIn.MyInit();
		}

		//only the first time
		if (GlobalData.g_PrevScene == Schemata.SCENE.e_SPLASH){
			for (int i = 0; i < 7; ++i) {
				if (menu[i].Equals("-")){
					icon[i].enabled = false;
				}else{
					icon[i].spriteName = menu[i];
					icon[i].enabled = true;
				}
			}
			
			// showing button
			for (int i = 0; i < buttons.Length; i++) {
				buttons[i].gameObject.SetActive(true);
				AnimateUpButtons(buttons[i].gameObject);
			}
		}

	}

	/// <summary>
	/// Builds the results screen: on a win it scores stars, saves a new best and lists the three
	/// percentages; on a loss it shows how far through the song the player got.
	/// </summary>
	void ActivateWinLose(){

		string winLoseStr = string.Empty;
		if (GlobalData.g_gameWin){

			// Example: 200 notes with 20 misses gives 0.9, and 6 s of penalty on a 120 s clip
			// gives 0.95 for timing.
			float notesAccuracy = (float)(GlobalData.g_TotalNotes - GlobalData.g_misses)/GlobalData.g_TotalNotes;
			float timeTakenAccuracy = 1.0f - (GlobalData.g_penaltyTime/noteManager.mAudio.clip.length);

			// Continuing the example: 0.9 × 0.95 = 0.855, plus a bonus of 5 gives 0.905, which is
			// above 0.9 and so earns 4 stars; only a total above 1.0 earns 5.
			float totalPrecision = (notesAccuracy*timeTakenAccuracy) + GlobalData.g_bonusCounter / 100.0f;
			int star = 1;
			if (totalPrecision > 1.0f){
				star = 5;
			}else if (totalPrecision > 0.9f)
			{
				star = 4;
			}else if (totalPrecision > 0.7f)
			{
				star = 3;
			}else if (totalPrecision > 0.4f)
			{
				star = 2;
			}

			for (int i = 0; i < star; ++i) 
			{
				winlose_stars[i].gameObject.GetComponent<TweenAlpha>().enabled = true;
				winlose_stars[i].gameObject.GetComponent<TweenAlpha>().PlayForward();
				winlose_stars[i].color = Color.white;
			}
			for (int i = star; i < 5; ++i) 
			{
				winlose_stars[i].gameObject.GetComponent<TweenAlpha>().enabled = true;
				winlose_stars[i].gameObject.GetComponent<TweenAlpha>().PlayForward();
				winlose_stars[i].color = Color.grey;
			}

			// Keeps the best star count per song under the g_Filename key; a lower or equal score
			// leaves it unchanged.
			if (star > PlayerPrefs.GetInt(GlobalData.g_Filename, 0))
			{
				PlayerPrefs.SetInt(GlobalData.g_Filename, star);
				PlayerPrefs.Save();
			}

			switch(star)
			{
				case 1:
					winLoseStr += "Song Complete" + "\n";
					break;
				case 2:
					winLoseStr += "Well Done!" + "\n";
					break;
				case 3:
					winLoseStr += "Great Job!" + "\n";
					break;
				case 4:
					winLoseStr += "Excellent!" + "\n";
					break;
				case 5:
					winLoseStr += "Perfect!" + "\n";
					break;
			}
			
			winLoseLabel.gradientBottom = new Color(25.0f/255.0f, 160.0f/255.0f, 227.0f/255.0f, 1.0f);
			winLoseLabel.effectColor = new Color(62.0f/255.0f, 129.0f/255.0f, 197.0f/255.0f, 1.0f);

			string scoreStr = string.Empty;
			// "f0" rounds to a whole number, and the loop below left-pads with zeros to three
			// digits, so 0.9 gives "090" and 1.0 gives "100".
			string notesHit = (notesAccuracy*100.0f).ToString("f0");

			for (int i = (notesHit).Length; i < 3; ++i)
			{
				notesHit = notesHit.Insert(0, "0");
			}

			string  precision = (timeTakenAccuracy*100.0f).ToString("f0");	
			for (int i = (precision).Length; i < 3; ++i)
			{
				precision = precision.Insert(0, "0");
			}

			string  bonusStr = GlobalData.g_bonusCounter.ToString();	
			for (int i = (bonusStr).Length; i < 3; ++i)
			{
				bonusStr = bonusStr.Insert(0, "0");
			}


			// The leading newlines push the figures below the headline text of winLoseLabel.
			scoreStr+= "\n\n\n\n\nNotes Hit - "+  notesHit +"%";
			scoreStr += "\n Precision - " + precision + "%";
			scoreStr += "\n        Bonus - " +  bonusStr +"%";
			HighScoreLabel.text = scoreStr;
		}else{
			winLoseLabel.gradientBottom = new Color(186.0f/255.0f, 33.0f/255.0f, 33.0f/255.0f, 1.0f);
			winLoseLabel.effectColor = new Color(186.0f/255.0f, 26.0f/255.0f, 26.0f/255.0f, 1.0f);
			string scoreStr = string.Empty;
			// g_currAudioTime is read as a fraction of the song; 0.55 shows "55%" and gives
			// "Practise Harder!", since it is at least 0.4 but under 0.8.
			string percentageCompleted = (GlobalData.g_currAudioTime*100.0f).ToString("f0");
			scoreStr+= "\n\n\n\n\nCompleted:        " + percentageCompleted + "%";
			HighScoreLabel.text = scoreStr;

			if (GlobalData.g_currAudioTime < 0.4f)
				winLoseStr += "Game Over";
			else if (GlobalData.g_currAudioTime < 0.8f)
				winLoseStr += "Practise Harder!";
			else
				winLoseStr += "So Close!";
		}
		
		winLoseLabel.gameObject.SetActive(true);
		HighScoreLabel.gameObject.SetActive(true);

		iTween.MoveTo(winLoseLabel.gameObject, WinLocation.transform.position, 1.4f);
		iTween.MoveTo(HighScoreLabel.gameObject, WinLocation2.transform.position, 2.0f);
		// Clears the stored notes only after the scoring above has read the totals.
		GlobalData.ClearAllNotes();
		winLoseLabel.text = winLoseStr;
		winLoseLabel.gradientTop = Color.white;
		// Ripples out from the middle; each button takes its new icon from whichever table matches
		// g_NextScene when it finishes moving down.
		AnimateDownButtons();
	}

	void ActivatePause(){
		AnimateDownButtons();
	}

	/// <summary>
	/// Completion callback used instead of AnimationComplete while the current scene is the game:
	/// it enables all seven colliders, including ones AnimateUpButtons turned off, and ends the
	/// transition straight away.
	/// </summary>
	void ActivateAllButtonsCollider(){
		for (int i = 0; i < 7; ++i) {
			buttons[i].collider2D.enabled = true;
		}
		GlobalData.g_inTransition = false;
	}

	/// <summary>
	/// Stops any queued resume sound so the song cannot start while paused, then asks for the pause
	/// scene and locks input for the transition.
	/// </summary>
	public void PauseButtonPressed(){
		if (resumeThread != null)
			StopCoroutine(resumeThread);
		resumeThreadStarted = false;
		rain2.Stop();
		bgSparkles.Stop();
		if (!clickMenuSoundFX.isPlaying)
		{
			clickMenuSoundFX.Play(); 	
		}
		GlobalData.g_NextScene = Schemata.SCENE.e_PAUSE;
		GlobalData.g_gamePause = true;
		GlobalData.g_inTransition = true;
	}



	/// <summary>
	/// Losing window focus during play pauses the game the same way a button press would.
	/// </summary>
	void OnApplicationFocus(bool focusStatus)
	{
		if(!focusStatus && GlobalData.g_CurrScene == Schemata.SCENE.e_GAME)
		{
			PauseButtonPressed();
		}
	}

	/// <summary>
	/// Puts the result labels back at their Start positions so the next MoveTo towards WinLocation
	/// starts from the same place.
	/// </summary>
	void ResetWinLoseLabel(){
		winLoseLabel.gameObject.transform.position = WinLoseLabelOrginPos;
		HighScoreLabel.gameObject.transform.position = HighScoreLabelOriginPos;
	}
	/// <summary>
	/// Handles a press on the button stored in GlobalData.g_keyPressObject. A handler returning
	/// true means the press was dealt with in place, with no scene change and no ripple; otherwise
	/// input is locked and the buttons ripple out from the pressed one.
	/// </summary>
	public void ButtonPress(){

		// Presses are ignored while any button is moving or a transition is running.
		if (GlobalData.g_inTransition || !AllButtonReady()){
			return;
		}

		int index = GetIndex(GlobalData.g_keyPressObject.layer);
		if (!icon[index].enabled)
			return;

		if (!clickMenuSoundFX.isPlaying)
		{
			clickMenuSoundFX.Play(); 	
		}

		// In the splash scene the click sound still plays but nothing else happens.
		switch(GlobalData.g_CurrScene){
			case Schemata.SCENE.e_SPLASH:
				return;
			case Schemata.SCENE.e_MAIN:
				if (MainMenu(index))
					return;
				break;
			case Schemata.SCENE.e_LEVEL:
				if (LevelSelection(index))
					return;
				break;
			case Schemata.SCENE.e_CREDITS:
				// Any press in credits starts fading the credits text, but only button 2 leaves
				// the scene.
				creditsParentLabel.gameObject.GetComponent<TweenAlpha>().PlayReverse();
				if (index == 2){

					GlobalData.g_NextScene = GlobalData.g_SceneBeforeHowToPlay;
					
					Vector3 location = noteManager.location.transform.position;
					
					Hashtable parameters = new Hashtable();
					parameters.Add("position", location);
					parameters.Add("time", 1.5f);
					parameters.Add("oncomplete","AcitvateParticles");
					parameters.Add("oncompletetarget", gameObject);
					iTween.MoveTo(DiscoBall.gameObject, parameters);
					// The spectrum artifact is snapped to a fixed point while the disco ball
					// glides to the note manager's location.
					DiscoBallArtifact.transform.position = new Vector3(0.0f,1.1f,0.57f);
					
					bDiscoSpectrumFadeIn[] discoFadeIns = DiscoBallArtifact.GetComponentsInChildren<bDiscoSpectrumFadeIn>(true);
					foreach (bDiscoSpectrumFadeIn discoFadeIn in discoFadeIns) 
					{
						discoFadeIn.enabled = true;
						discoFadeIn.initialDelay = 1.0f;
						discoFadeIn.fadeInSpeed = 0.5f;
						discoFadeIn.initialAlpha = 0.0f;
						discoFadeIn.targetFinalAlpha = 0.5f;
						discoFadeIn.MyInit();
					}
				}
				break;
			case Schemata.SCENE.e_HOWTOPLAY:
				if (index == 2)
				{

					Vector3 location = noteManager.location.transform.position;
					
					Hashtable parameters = new Hashtable();
					parameters.Add("position", location);
					parameters.Add("time", 1.5f);
					parameters.Add("oncomplete","AcitvateParticles");
					parameters.Add("oncompletetarget", gameObject);
					iTween.MoveTo(DiscoBall.gameObject, parameters);
					DiscoBallArtifact.transform.position = new Vector3(0.0f,1.1f,0.57f);
					
					bDiscoSpectrumFadeIn[] discoFadeIns = DiscoBallArtifact.GetComponentsInChildren<bDiscoSpectrumFadeIn>(true);
					foreach (bDiscoSpectrumFadeIn discoFadeIn in discoFadeIns) 
					{
						discoFadeIn.enabled = true;
						discoFadeIn.initialDelay = 1.0f;
						discoFadeIn.fadeInSpeed = 0.5f;
						discoFadeIn.initialAlpha = 0.0f;
						discoFadeIn.targetFinalAlpha = 0.5f;
						discoFadeIn.MyInit();
					}	


					howToPlayUITexture.GetComponent<TweenAlpha>().duration =0.5f;
					howToPlayUITexture.GetComponent<TweenAlpha>().PlayReverse();


					// Returning to level selection shows again the stars and highlight that
					// LevelSelection hid when leaving for how-to-play.
					if (GlobalData.g_SceneBeforeHowToPlay == Schemata.SCENE.e_LEVEL)
					{
							for (int i = 0; i < 5; ++i) 
							{
								stars[i].gameObject.GetComponent<TweenAlpha>().enabled = true;
								stars[i].gameObject.GetComponent<TweenAlpha>().PlayForward();
							}
							levelSelectionController.selectionHighlight.SetActive(true);
					}
					GlobalData.g_NextScene = GlobalData.g_SceneBeforeHowToPlay;
				}
				break;
			case Schemata.SCENE.e_GAME:
				break;
			case Schemata.SCENE.e_WINLOSE:
				
				WinLose(index);
				break;
			case Schemata.SCENE.e_PAUSE:

				if (Pause(index))
					return;
				break;
			default:
				return;
		}


		// Shared ending for presses that change scene: lock input, then ripple out starting from
		// the pressed button.
		GlobalData.g_inTransition = true;
		AnimateDownButtons(index);
	}

	/// <summary>
	/// Completion callback of the down-only ripple; it leaves buttonReady at 0, so input stays
	/// blocked until the buttons are raised again.
	/// </summary>
	void DisableButton(int index){
		buttons[index].gameObject.SetActive(false);
		return;
	}

	/// <summary>
	/// Example with index 3: button 3 starts at delay 0, then buttons 2 and 4 at 0.1 s, 1 and 5 at
	/// 0.2 s, and 0 and 6 at 0.3 s. From index 0 the right side alone needs six steps, which is why
	/// the loop runs to 7. Each button moves 0.75 left over one second.
	/// </summary>
	public void AnimateDownButtons(int index = 3, bool upAnimate = true){
		// mid position
		Hashtable parameters = new Hashtable();
		parameters.Add("x", -0.75f);
		parameters.Add("time", 1.0f);
		parameters.Add("delay", 0.0f);
		parameters.Add("easetype", mEaseType);

		// callback
		if (upAnimate){
			parameters.Add("oncomplete","AnimateUpButtons");
			parameters.Add("oncompletetarget", gameObject);
			parameters.Add("oncompleteparams", buttons[index].gameObject);
		}else{
			parameters.Add("oncomplete","DisableButton");
			parameters.Add("oncompletetarget", gameObject);
			parameters.Add("oncompleteparams", index);
		}

		iTween.MoveBy(buttons[index].gameObject,parameters);
		// Marks the button as moving; AnimationComplete sets it back to 1 when the button has
		// returned.
		buttonReady[index] = 0; // animation is in motion
		
		int leftIndex = index-1;
		int rightIndex =index+1;
		// animating the rest
		for(int i = 1 ;i <=7 ;++i){
			

			// One table is reused for every button; only the delay and callback argument change
			// between the MoveBy calls.
			parameters["delay"] = 0.1f * i;
			
			if (leftIndex >= 0){
				if (upAnimate){
					parameters["oncompleteparams"] = buttons[leftIndex].gameObject;
				}else{
					parameters["oncompleteparams"] = leftIndex;
				}
				iTween.MoveBy(buttons[leftIndex].gameObject,parameters);
				buttonReady[leftIndex] = 0; // animation is in motion
				
				leftIndex--;
			}
			
			
			if (rightIndex < 7){
				if (upAnimate){
					parameters["oncompleteparams"] = buttons[rightIndex].gameObject;
				}else{
					parameters["oncompleteparams"] = rightIndex;
				}
				iTween.MoveBy(buttons[rightIndex].gameObject,parameters);
				buttonReady[rightIndex] = 0; // animation is in motion
				
				rightIndex++;
			}
		}
	}
	
	/// <summary>
	/// Gives a button its icon for the coming scene and moves it back to its rest position. Scenes
	/// with no table, including the game, leave "-" in place, which hides the icon and turns off
	/// the collider.
	/// </summary>
	void AnimateUpButtons(GameObject obj){
		int index = GetIndex(obj.layer);
		string spriteName = "-";
		// change sprite
		switch(GlobalData.g_NextScene){
			case Schemata.SCENE.e_MAIN:
				spriteName = menu[index];
				break;
			case Schemata.SCENE.e_LEVEL:
				spriteName = level[index];
				break;
			case Schemata.SCENE.e_CREDITS:
			case Schemata.SCENE.e_HOWTOPLAY:
				spriteName = credit[index];
				break;
			case Schemata.SCENE.e_GAME:
				spriteName = "-";
				break;
			case Schemata.SCENE.e_WINLOSE:
				spriteName = winlose[index];
				break;
			case Schemata.SCENE.e_PAUSE:
				spriteName = pause[index];
				break;
		}
		
		if (spriteName.Contains("-")){
			icon[index].enabled = false;
			buttons[index].collider2D.enabled = false;
		}else{
			icon[index].enabled = true;
			// When audio is muted, the mute icon is swapped for the unmute one so the button shows
			// the current state.
			if ("audioToMute" == spriteName && GlobalData.g_audioIsMute != 0)
				spriteName = "audioToUnmute";
			icon[index].spriteName = spriteName;
			buttons[index].collider2D.enabled = true;
		}

		Hashtable parameters = new Hashtable();
		parameters.Add("position", mOriginalPos[index]);
		parameters.Add("time", 0.75f);
		parameters.Add("easetype", mEaseType);

		// Checked when each button is raised: in the game scene the collider callback ends the
		// transition at once; in any other scene each button reports back on its own.
		if (GlobalData.g_CurrScene == Schemata.SCENE.e_GAME){
			parameters.Add("oncomplete","ActivateAllButtonsCollider");
		}else{
			parameters.Add("oncomplete","AnimationComplete");
			parameters.Add("oncompleteparams", index);
		}
		parameters.Add("oncompletetarget", gameObject);
		
		iTween.MoveTo(obj, parameters);
	}
	
	/// <summary>
	/// The last button to report back ends the transition, which lets ButtonPress accept input
	/// again.
	/// </summary>
	void AnimationComplete(int index){
		buttonReady[index] = 1; // animation complete
		if (AllButtonReady()){
			GlobalData.g_inTransition = false;
		}
	}

	
	/// <summary>
	/// Button actions on the main menu; returns true for actions that stay on the menu.
	/// </summary>
	bool MainMenu(int index){
		if (index == 2)
		{
			//mute
			if (Input.GetKeyUp(KeyCode.C)){
				// Flips between 0 and 1 and stores the value in PlayerPrefs so it is kept between
				// sessions.
				GlobalData.g_audioIsMute = (GlobalData.g_audioIsMute == 0)? (1):(0);
				PlayerPrefs.SetInt("GemBand_IsMute", GlobalData.g_audioIsMute);
				PlayerPrefs.Save();
				if (GlobalData.g_audioIsMute != 0)
				{
					audio.mute = true;
					icon[index].spriteName = "audioToUnmute";
				}else{
					audio.mute = false;
					icon[index].spriteName = "audioToMute";
				}
			}
			return true;
		}
		else if (index == 6){
			// Opens an external web page; returning true keeps the menu in place.
			Application.OpenURL("http://social.example/band.game");
			return true;
		}
		else if (index == 3){
			rain2.Stop();
			rain2.gameObject.SetActive(false);
			for (int i = 0; i < 5; ++i) 
			{
				stars[i].gameObject.GetComponent<TweenAlpha>().enabled = true;
				stars[i].gameObject.GetComponent<TweenAlpha>().PlayForward();
			}
			levelSelectionController.SetPrevFileNameEmpty();
			// Fades the menu music out over one second while level selection opens.
			iTween.AudioTo(gameObject, 0.0f, 1.0f, 1.0f);
			GlobalData.g_NextScene = Schemata.SCENE.e_LEVEL;
		}else if (index == 0){
			GlobalData.g_SceneBeforeHowToPlay = Schemata.SCENE.e_MAIN;
			GlobalData.g_NextScene = Schemata.SCENE.e_CREDITS;
			creditsParentLabel.gameObject.GetComponent<TweenAlpha>().PlayForward();
			iTween.MoveTo(DiscoBall.gameObject, location.transform.position,1.5f);
			bDiscoSpectrumFadeIn[] discoFadeIns = DiscoBallArtifact.GetComponentsInChildren<bDiscoSpectrumFadeIn>(true);
			foreach (bDiscoSpectrumFadeIn discoFadeIn in discoFadeIns) 
			{
				discoFadeIn.enabled = true;
				discoFadeIn.initialDelay = 0.0f;
				discoFadeIn.fadeInSpeed = -2.0f;
				discoFadeIn.initialAlpha = 0.5f;
				discoFadeIn.targetFinalAlpha = 0.0f;
				discoFadeIn.MyInit();
			}
		}else if (index == 4){
			howToPlayUITexture.GetComponent<TweenAlpha>().duration =3.0f;
			howToPlayUITexture.GetComponent<TweenAlpha>().PlayForward();
			iTween.MoveTo(DiscoBall.gameObject, location.transform.position,1.5f);
			bDiscoSpectrumFadeIn[] discoFadeIns = DiscoBallArtifact.GetComponentsInChildren<bDiscoSpectrumFadeIn>(true);
			foreach (bDiscoSpectrumFadeIn discoFadeIn in discoFadeIns) 
			{
				discoFadeIn.enabled = true;
				discoFadeIn.initialDelay = 0.0f;
				discoFadeIn.fadeInSpeed = -2.0f;
				discoFadeIn.initialAlpha = 0.5f;
				discoFadeIn.targetFinalAlpha = 0.0f;
				discoFadeIn.MyInit();
			}
			GlobalData.g_SceneBeforeHowToPlay = Schemata.SCENE.e_MAIN;
			GlobalData.g_NextScene = Schemata.SCENE.e_HOWTOPLAY;
		}
		return false;
	}
	
	/// <summary>
	/// Waits waitTime seconds, then tells the note manager to start the song; LevelSelection passes
	/// 0.
	/// </summary>
	IEnumerator StartGameAfterDelay(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		noteManager.StartGame();
	}
	

	/// <summary>
	/// Button actions on level selection; buttons 0 and 6 ask for the next or previous song, and a
	/// request is ignored while either one is still pending.
	/// </summary>
	bool LevelSelection(int index){
		
		if (index == 2){
			for (int i = 0; i < 5; ++i) 
			{
				stars[i].gameObject.GetComponent<TweenAlpha>().enabled = true;
				stars[i].gameObject.GetComponent<TweenAlpha>().PlayReverse();
			}
			levelSelectionController.selectionHighlight.SetActive(false);
			GlobalData.g_NextScene = Schemata.SCENE.e_MAIN;
		}else if (index == 3) {	//play
			for (int i = 0; i < 5; ++i) 
			{
				// Stars are forced to full alpha so the reverse fade always starts from fully
				// visible.
				stars[i].alpha = 1.0f;
				stars[i].gameObject.GetComponent<TweenAlpha>().enabled = true;
				stars[i].gameObject.GetComponent<TweenAlpha>().PlayReverse();
			}
			levelSelectionController.selectionHighlight.SetActive(false);
			levelSelectionController.UpdateTitle();
			GlobalData.g_NextScene = Schemata.SCENE.e_GAME;
			GlobalData.g_inTransition = true;

			// Silences all eight song previews before play begins.
			for (int i = 0; i < 8; ++i)
			{
				iTween.AudioTo(levelSelectionController.previews[i].gameObject, 0.0f, 1.0f, 1.0f);
			}
			StartCoroutine(StartGameAfterDelay(0.0f));
		}else if (index == 4){
			howToPlayUITexture.GetComponent<TweenAlpha>().duration =3.0f;
			howToPlayUITexture.GetComponent<TweenAlpha>().PlayForward();
			
			for (int i = 0; i < 5; ++i) 
			{
				stars[i].gameObject.GetComponent<TweenAlpha>().enabled = true;
				stars[i].gameObject.GetComponent<TweenAlpha>().PlayReverse();
			}
			levelSelectionController.selectionHighlight.SetActive(false);
			GlobalData.g_SceneBeforeHowToPlay = Schemata.SCENE.e_LEVEL;
			GlobalData.g_NextScene = Schemata.SCENE.e_HOWTOPLAY;
		}else if (index == 0){
			if (GlobalData.g_nextSong || GlobalData.g_prevSong)
				return true;
			GlobalData.g_nextSong = true;
			return true;
		}else if (index == 6){
			if (GlobalData.g_nextSong || GlobalData.g_prevSong)
				return true;
			GlobalData.g_prevSong = true;
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Button actions on the results screen: 4 goes back to level selection and 2 restarts the
	/// song; any other button still falls through to the ripple in ButtonPress.
	/// </summary>
	void WinLose(int index){
		if (index == 4){
			rain2.Stop();
			rain2.gameObject.SetActive(false);
			for (int i = 0; i < 5; ++i) 
			{
				stars[i].gameObject.GetComponent<TweenAlpha>().enabled = true;
				stars[i].gameObject.GetComponent<TweenAlpha>().PlayForward();
				winlose_stars[i].gameObject.GetComponent<TweenAlpha>().enabled = true;
				winlose_stars[i].gameObject.GetComponent<TweenAlpha>().PlayReverse();
			}
			levelSelectionController.SetPrevFileNameEmpty();
			bgFireworks.Stop();
			iTween.AudioTo(cheeringEndJingle.gameObject, 0.0f, 1.0f, 1.0f);
			iTween.AudioTo(gameObject, 0.0f, 1.0f, 1.0f);
			GlobalData.g_NextScene = Schemata.SCENE.e_LEVEL;
			GlobalData.g_gameEnd = true;
			ResetWinLoseLabel();
			
		}else if (index == 2){
			for (int i = 0; i < 5; ++i) 
			{
				winlose_stars[i].gameObject.GetComponent<TweenAlpha>().enabled = true;
				winlose_stars[i].gameObject.GetComponent<TweenAlpha>().PlayReverse();
			}
			bgFireworks.Stop();
			iTween.AudioTo(cheeringEndJingle.gameObject, 0.0f, 1.0f, 1.0f);
			levelSelectionController.selectionHighlight.SetActive(false);
			GlobalData.g_NextScene = Schemata.SCENE.e_GAME;
			GlobalData.g_inTransition = true;
			GlobalData.g_gameRestart = true;

			// Removes any tween still running on the note manager's object before the restart;
			// DestroyImmediate takes it away at once rather than at the end of the frame.
			iTween tween = noteManager.gameObject.GetComponent<iTween>();
			if (tween != null)
			{
				Debug.Log("destroying itween");
				DestroyImmediate(tween);
			}
			ResetWinLoseLabel();
		}
	}
	
	/// <summary>
	/// Button actions on the pause screen; returns true only for mute and the external page, the
	/// two actions that keep the pause screen in place.
	/// </summary>
	bool Pause(int index){
		switch(index){
			case 0:
				GlobalData.g_SceneBeforeHowToPlay = Schemata.SCENE.e_PAUSE;
				GlobalData.g_NextScene = Schemata.SCENE.e_CREDITS;
				creditsParentLabel.gameObject.GetComponent<TweenAlpha>().PlayForward();

				iTween.MoveTo(DiscoBall.gameObject, location.transform.position,1.5f);
				bDiscoSpectrumFadeIn[] discoFadeIns = DiscoBallArtifact.GetComponentsInChildren<bDiscoSpectrumFadeIn>(true);
				foreach (bDiscoSpectrumFadeIn discoFadeIn in discoFadeIns) 
				{
					discoFadeIn.enabled = true;
					discoFadeIn.initialDelay = 0.0f;
					discoFadeIn.fadeInSpeed = -2.0f;
					discoFadeIn.initialAlpha = 0.5f;
					discoFadeIn.targetFinalAlpha = 0.0f;
					discoFadeIn.MyInit();
				}
				break;
			case 1:
				//give star
				for (int i = 0; i < 5; ++i) 
				{
					stars[i].gameObject.GetComponent<TweenAlpha>().enabled = true;
					stars[i].gameObject.GetComponent<TweenAlpha>().PlayForward();
				}
				levelSelectionController.SetPrevFileNameEmpty();
				iTween.AudioTo(gameObject, 0.0f, 1.0f, 1.0f);
				GlobalData.g_NextScene = Schemata.SCENE.e_LEVEL;
				GlobalData.g_gameEnd = true;
				break;
			case 2:
				//mute
				if (Input.GetKeyUp(KeyCode.C)){
					GlobalData.g_audioIsMute = (GlobalData.g_audioIsMute == 0)? (1):(0);
					PlayerPrefs.SetInt("GemBand_IsMute", GlobalData.g_audioIsMute);
					PlayerPrefs.Save();
					if (GlobalData.g_audioIsMute != 0)
					{
						audio.mute = true;
						icon[index].spriteName = "audioToUnmute";
					}else{
						audio.mute = false;
						icon[index].spriteName = "audioToMute";
					}
				}
				//don't animate back
				return true;
			case 3:
				// Resume: shows the countdown and restarts the rain and sparkle effects.
				iTween.ScaleTo(countdownObj, Vector3.one,0.5f);
				countdownObj.GetComponent<bCountdown>().BeginCountDown();
				rain2.gameObject.SetActive(true);
				rain2.Play();
				bgSparkles.Play();

				if (!noteManager.mAudio.isPlaying)
				{
					// Queues the song to start after g_delayBeforeSong seconds unless a queued
					// start is already waiting.
					if (!resumeThreadStarted)
					{
						resumeThread = StartCoroutine(PlaySoundAfterDelay(noteManager.mAudio, (float)GlobalData.g_delayBeforeSong));
					}
					// Restores the notes' colours and fades, which runs only when the song was not
					// already playing.
					HandleUnPauseGame();
				}
				GlobalData.g_gamePause = false;
				GlobalData.g_inTransition = true;
				levelSelectionController.selectionHighlight.SetActive(false);
				GlobalData.g_NextScene = Schemata.SCENE.e_GAME;
				break;
			case 4:
				howToPlayUITexture.GetComponent<TweenAlpha>().duration =3.0f;
				howToPlayUITexture.GetComponent<TweenAlpha>().PlayForward();
				
				iTween.MoveTo(DiscoBall.gameObject, location.transform.position,1.5f);
				// discoFadeIns was declared under case 0; the whole switch shares one scope, so
				// this case assigns it again.
				discoFadeIns = DiscoBallArtifact.GetComponentsInChildren<bDiscoSpectrumFadeIn>(true);
				foreach (bDiscoSpectrumFadeIn discoFadeIn in discoFadeIns) 
				{
					discoFadeIn.enabled = true;
					discoFadeIn.initialDelay = 0.0f;
					discoFadeIn.fadeInSpeed = -2.0f;
					discoFadeIn.initialAlpha = 0.5f;
					discoFadeIn.targetFinalAlpha = 0.0f;
					discoFadeIn.MyInit();
				}

				GlobalData.g_SceneBeforeHowToPlay = Schemata.SCENE.e_PAUSE;
				GlobalData.g_NextScene = Schemata.SCENE.e_HOWTOPLAY;
				break;
			case 5:
				// Restart: flags the restart and heads back to the game scene with the rain and
				// sparkles running.
				GlobalData.g_gameRestart = true;
				levelSelectionController.selectionHighlight.SetActive(false);				
				GlobalData.g_NextScene = Schemata.SCENE.e_GAME;
				rain2.gameObject.SetActive(true);
				rain2.Play();
				bgSparkles.Play();
				break;
			case 6:
				Application.OpenURL("http://social.example/band.game");
				return true;
			default:
				break;
		}
		return false;
	}

	/// <summary>
	/// Restores each stored note's sprite colour and line colours to their saved values and replays
	/// its alpha tween; entries with no game object are skipped, and line colours are reset only on
	/// enabled renderers.
	/// </summary>
	void HandleUnPauseGame(){
		for(int i = 0; i < GlobalData.LaneNum; i++)
		{
			int total = GlobalData.g_melodyNotes[i].Count;
			for(int j = 0; j < total; j++)
			{
				GlobalData.GameData data = GlobalData.g_melodyNotes[i][j];
				
				if(null == data.gameObj) continue;
				data.gameObj.color = data.initialColor;
				
				LineRenderer lRenderer = data.gameObj.GetComponent<LineRenderer>();
				if(null != lRenderer && lRenderer.enabled)
					lRenderer.SetColors(data.startColor, data.endColor);
				if (data.gameObj.GetComponent<TweenAlpha>())
				{
					data.gameObj.GetComponent<TweenAlpha>().PlayForward();
				}
			}
		}
	}
}
