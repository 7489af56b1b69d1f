/*
 * Fills a UI sprite once per entry into the game scene, and colours a second sprite by that second
 * sprite's own fill. While filling, it holds GlobalData.g_inTransition true. When the game is no
 * longer started it clears isFilled, so the next entry fills again.
 */
using UnityEngine;

public class bSpriteValueIncrement : MonoBehaviour {
	
	private UISprite thisSprite;
    public UISprite myUISprite;
    public bShowHealth showHealthScript;
	private bool isFilled;
    private float mDelayTimeElapsed;
    public Transform animatingPlayButtonTransform;
	
	private float mFillAmtIncValue = 0.5f;
    private float mDelayTime = 1.2f;
	
	public Vector3 minPos;
	private Vector3 maxPos;

	void Start () {
        maxPos = this.animatingPlayButtonTransform.transform.localPosition;
		thisSprite = this.GetComponent<UISprite>();
        thisSprite.fillAmount = 0;
        thisSprite.alpha = 0;
		isFilled = false;
	}
	
	void Update () {

		if (!GlobalData.g_gameStart && isFilled) {
			isFilled = false;
			Debug.Log("restart filling..");

            string sb = "Info as of now...";
            sb += "\nCurr Scene: " + GlobalData.g_CurrScene;
            sb += "\nInTransition: " + GlobalData.g_inTransition;
            // Logged after the reset, so it always reads false.
            sb += "\nIsFilled: " + isFilled;

            Debug.Log(sb);
		} 
		else if(GlobalData.g_CurrScene==Schemata.SCENE.e_GAME && !isFilled){
			GlobalData.g_inTransition = true;

            // Filling starts only after 1.2 s and then advances by 0.5 per second, so it takes
            // about 2 s more.
            this.mDelayTimeElapsed += Time.deltaTime;
            if (this.mDelayTimeElapsed < this.mDelayTime) {
                return;
            }

			thisSprite.fillAmount += this.mFillAmtIncValue * Time.smoothDeltaTime;
            // The colour runs from minColor at fill 0 to maxColor at fill 1, driven by
            // myUISprite's fill rather than this sprite's.
            myUISprite.color =
                showHealthScript.minColor + myUISprite.fillAmount * (showHealthScript.maxColor - showHealthScript.minColor);

			// On completion the fill is held at 0.99, so the alpha set just below becomes 0.99 ×
			// 0.25 = 0.2475 rather than 0.25.
			if( thisSprite.fillAmount >= 1f){
				thisSprite.alpha = 0.25f;
                thisSprite.fillAmount = 0.99f;
				GlobalData.g_inTransition = false;
				isFilled = true;
                mDelayTimeElapsed = 0f;
			}
            thisSprite.alpha = thisSprite.fillAmount * 0.25f;
		}
	}
}
