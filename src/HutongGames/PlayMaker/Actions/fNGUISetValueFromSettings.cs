/*
 * On entry, fills a volume slider and a gyro toggle from PlayerPrefs, then finishes. If the
 * saved-before flag reads 0, which is also what GetInt returns for a missing key, all prefs are
 * wiped. The defaults (volume 0.5, gyro off) are then shown on the controls and saved, with the
 * flag set to 1.
 */
using UnityEngine;



namespace HutongGames.PlayMaker.Actions{
	[Tooltip("I forgot to comment on this FSM action")]
	[ActionCategory("Schemata")]
	public class fNGUISetValueFromSettings : FsmStateAction {
		
		public string volumePlayerPrefsKey = "volume";
		public string gyroPlayerPrefsKey = "isGyroEnabled";
		public string isSavedBeforePrefsKey = "isSavedBefore";
		public UISlider volumeSlider;
		public UIToggle gyroToggle;
		
		public override void OnEnter()
		{
			if (PlayerPrefs.GetInt(isSavedBeforePrefsKey) == 0){
				PlayerPrefs.DeleteAll();	
				// The null checks let a scene leave out either control; the defaults are written
				// to PlayerPrefs either way.
				if (volumeSlider != null)
				{
					volumeSlider.value =.5f ;
				}
				if (gyroToggle != null)
				{
					gyroToggle.value = false;
				}
				
				
				PlayerPrefs.SetInt(isSavedBeforePrefsKey, 1);
				PlayerPrefs.SetFloat(volumePlayerPrefsKey, 0.5f);
				PlayerPrefs.SetInt(gyroPlayerPrefsKey, 0);
				PlayerPrefs.Save ();
			} else {
				if (volumeSlider != null)
				{
					volumeSlider.value = PlayerPrefs.GetFloat(volumePlayerPrefsKey);
				}
				if (gyroToggle != null)
				{
					// The gyro setting is stored as an int; Convert.ToBoolean turns any nonzero
					// value into true.
					gyroToggle.value = System.Convert.ToBoolean( PlayerPrefs.GetInt (gyroPlayerPrefsKey) );
				}
			}
			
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
