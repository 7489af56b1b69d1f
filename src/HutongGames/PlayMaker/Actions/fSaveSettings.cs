/*
 * Writes the slider's volume and the toggle's gyro state to PlayerPrefs, applies the toggle to
 * Input.gyro.enabled at once, then saves and finishes. The gyro flag is stored as 1 or 0, the form
 * that fNGUISetValueFromSettings reads back.
 */
using UnityEngine;



namespace HutongGames.PlayMaker.Actions{
	[Tooltip("Saves settings to registry")]
	[ActionCategory("Schemata")]
	public class fSaveSettings : FsmStateAction {
		
		
		public string volumePlayerPrefsKey = "volume";
		public string gyroPlayerPrefsKey = "isGyroEnabled";

		public UISlider volumeSlider;
		public UIToggle gyroToggle;
		
		public override void OnEnter()
		{
			PlayerPrefs.SetFloat (volumePlayerPrefsKey, volumeSlider.value);

			Input.gyro.enabled = gyroToggle.value;
			PlayerPrefs.SetInt (gyroPlayerPrefsKey, System.Convert.ToInt32(gyroToggle.value) );	
			
			
			PlayerPrefs.Save ();
			
			Finish();
		}
		
		public override void OnUpdate()
		{
			
		}
		
		public override void OnExit()
		{
		}
		
	}
}
