/*
 * Initializes bDebugLog by calling its Init when the component starts.
 */
using UnityEngine;

public class bInitDebugLog : MonoBehaviour 
{
	void Start ()
	{
		bDebugLog.Init();	
	}
}
