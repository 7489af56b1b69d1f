/*
 * Each frame copies whether whichKey is held into GlobalData.g_input at globalInputIndex and tints
 * the attached UISprite with colorPressed or colorNotPressed to match.
 */
using UnityEngine;

public class bInputHandling : MonoBehaviour {
	
	public int globalInputIndex;
	public KeyCode whichKey;
	
	public Color colorPressed = Color.red;
	public Color colorNotPressed = Color.black;
	
	UISprite m_myUISprite = null;

	void Start () 
	{
		m_myUISprite = GetComponent<UISprite>();
		if(!m_myUISprite)
		{
			Debug.LogError("missing UISprite");
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		GlobalData.g_input[globalInputIndex] = Input.GetKey(whichKey);
		m_myUISprite.color = GlobalData.g_input[globalInputIndex] ? colorPressed : colorNotPressed;
	}
}
