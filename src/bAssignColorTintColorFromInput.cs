/*
 * Each frame, tints the sprite with 10% white plus 90% of the input color.
 */
using UnityEngine;

public class bAssignColorTintColorFromInput : MonoBehaviour
{
	void Start () 
	{
	}
	
	void Update () 
	{
		GetComponent<UISprite>().color = 0.1f * Color.white + 0.9f * GlobalData.g_colorFromInput;
	}
}
