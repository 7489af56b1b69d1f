/*
 * Each release of the D key appends a random 0–100 value with three decimals to bDebugLog.
 */
using UnityEngine;

public class bTestDebugLog : MonoBehaviour {
    
	void Start () {
	}
	
	private  void Update () {
        if (Input.GetKeyUp(KeyCode.D)) {
            bDebugLog.Append("random text: " + Random.Range(0f, 100f).ToString("F3"));    
        }
	}
}
