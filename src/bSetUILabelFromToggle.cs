/*
 * Copies a toggle's state into a label every frame: checkedString when on, uncheckedString when
 * off.
 */
using UnityEngine;

public class bSetUILabelFromToggle : MonoBehaviour {
	public UIToggle nguiToggle;
	public string checkedString = "checked";
	public string uncheckedString = "unchecked";
	
	public UILabel m_myUILabel;
	
	// Use this for initialization
	void Start () 
	{
		// Start only logs missing references and leaves the component enabled.
		if(!m_myUILabel)
		{
			Debug.LogError("SetUILabelFromCheckbox: missing UILabel component");
		}
		
		if(!nguiToggle)
		{
			Debug.LogError("SetUILabelFromCheckbox: missing UIToggle component");
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(nguiToggle.value == true)
		{
			m_myUILabel.text = checkedString;
		}
		else
		{
			m_myUILabel.text = uncheckedString;
		}
	}
}
