/*
 * Animates a material's _SliceAmount up to sliceMax when play starts, and back down to sliceMin
 * after TriggerSliceOut. Space or a touch before the game starts triggers the slice-in, which also
 * starts the note manager on LevelObjData. When the slice-out ends, health resets and g_gameStart
 * is cleared.
 */
using UnityEngine;
using Schemata;

public class bSliceIn : MonoBehaviour
{
	public UISprite healthBar;
	public AudioSource audioSrc;
	
	//for all levels
	public float sliceMax = 0.3f;
	public float sliceMin = 0.0f;

	public float sliceInSpeed = 0.15f;
	public float sliceOutSpeed = 0.15f;

	//leave it be
	private float sliceAmtNow;
	private bool isSlicingIn;
	private bool isSlicingOut;


	//function called externally to trigger slice
	public void TriggerSliceIn()
	{
		isSlicingIn = true;
		// The note manager is found by object name on every call.
		GameObject.Find("LevelObjData").GetComponent<bNoteManager>().StartGame();
	}


	public void TriggerSliceOut()
	{
		if (!isSlicingOut)
		{
			isSlicingOut = true;
		}
	}

	
	// Use this for initialization
	void Start ()
	{
		isSlicingIn = false;
		isSlicingOut = false;

		renderer.material.SetFloat("_SliceAmount", sliceMin);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!GlobalData.g_gameStart)
		{
			if (Input.GetKeyDown(KeyCode.Space) ||
				Input.touchCount > 0 )
			{
				TriggerSliceIn();
			}
		}
		
		// Slice-in takes precedence over slice-out. Each frame writes the value from before the
		// step, so the final frame writes sliceMax explicitly. At the defaults, going from 0 to
		// 0.3 at 0.15 per second takes about 2 seconds.
		if (isSlicingIn)
		{
			renderer.material.SetFloat("_SliceAmount", sliceAmtNow);
			sliceAmtNow += (sliceInSpeed * Time.smoothDeltaTime);

			if (sliceAmtNow > sliceMax)
			{
				renderer.material.SetFloat("_SliceAmount", sliceMax);
				isSlicingIn = false;
			}
		}
		else if (isSlicingOut)
		{
			renderer.material.SetFloat("_SliceAmount", sliceAmtNow);
			sliceAmtNow -= (sliceOutSpeed * Time.smoothDeltaTime);

			if (sliceAmtNow < sliceMin)
			{
				// hide it out
				renderer.material.SetFloat("_SliceAmount", sliceMin);
				isSlicingOut = false;

				//-----RESET STUFFS-----
				GlobalData.g_health = 1.0f;
				healthBar.fillAmount = GlobalData.g_health;
				GlobalData.g_gameStart = false;
				if (audioSrc.isPlaying)
				{
					Debug.Log("audio still playing after game over");
					audioSrc.Pause();
				}


			}
		}
	}
}
