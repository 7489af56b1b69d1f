using UnityEngine;

public class bPlatformDefines : MonoBehaviour
{
	/// <summary>
	/// Empty constructor; MonoBehaviours are created by Unity, so this runs on engine construction.
	/// </summary>
	public bPlatformDefines()
	{

	}

	// Use this for initialization
	void Start () {
	}
}
