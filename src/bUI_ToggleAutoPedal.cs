using UnityEngine;

public class bUI_ToggleAutoPedal : MonoBehaviour {

    public bOnNoteTrigger myOnNoteTrigger;
    public UIButton myButton;
    public UIButtonKey myButtonKey;
    public bGlobalInputOnButtonPress myGlobalInput;

    public UILabel autoLabel;
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// While auto pedal is on, manual pedal input is turned off and the AUTO label is shown;
	/// switching it off reverses both.
	/// </summary>
	void ToggleAutoPedal () {
        GlobalData.g_isAutoPedalOn = !GlobalData.g_isAutoPedalOn;
        if (GlobalData.g_isAutoPedalOn) {
            autoLabel.enabled = true;

            myButton.enabled = false;
            myButtonKey.enabled = false;
            myGlobalInput.enabled = false;

        }
        else {
            autoLabel.enabled = false;

            myButton.enabled = true;
            myButtonKey.enabled = true;
            myGlobalInput.enabled = true;
        }
	}

    /// <summary>
    /// Toggles on release, of the key or of a click.
    /// </summary>
    public void OnPress(bool isDown) {
        if (!isDown) {
            this.ToggleAutoPedal();
        }
    }

    public void OnClick() {
        // The release before the click has already toggled.
    }
}
