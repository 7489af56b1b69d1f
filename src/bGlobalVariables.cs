/*
 * Holds ten static finger flags shared by every instance; each Start resets all of them to false.
 */
using UnityEngine;

public class bGlobalVariables : MonoBehaviour 
{
	public static bool[] fingerIndexTable = new bool[10]; // init in start method
	
	void Start () 
	{
		for(int i = 0; i < 10; ++i)
		{
			fingerIndexTable[i] = false;
		}
	}
	
	void Update () 
	{
	}
}
