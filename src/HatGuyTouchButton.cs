/*
 * Treats the right half of the screen as one touch button, and rebuilds both flags from nothing
 * every frame.
 */
using UnityEngine;

public class HatGuyTouchButton : MonoBehaviour
{
	[HideInInspector]
	public bool isButtonDown = false;
	[HideInInspector]
	public bool isPressed = false;
	
	void Update()
	{
		this.isButtonDown = false;
		this.isPressed = false;
	
		// check finger touches
		for (int f = 0; f < Input.touchCount; f++) {
			Touch finger = Input.GetTouch(f);
			
			// touch must on right side of screen
			if (finger.position.x > Screen.width / 2.0f) {
				// Only the first right-side touch counts, and isButtonDown is true only in the
				// frame that touch began.
				this.isButtonDown = (finger.phase == TouchPhase.Began);
				this.isPressed = true;
				break;
			}
		}
	}
}
