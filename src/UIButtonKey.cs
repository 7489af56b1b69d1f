using UnityEngine;

/// <summary>
/// Simple script that calls OnPress() when a specified key gets pressed.
/// </summary>

[AddComponentMenu("Game/UI/Button Key")]
public class UIButtonKey : MonoBehaviour
{
	public KeyCode keyCode;
	
	void Update ()
	{
		// Skipped while an NGUI input field has focus, so typing does not trigger the button.
		if (!UICamera.inputHasFocus)
		{
			if (Input.GetKeyDown(keyCode))
			{
				SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			}

			if (Input.GetKeyUp(keyCode))
			{
				SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
