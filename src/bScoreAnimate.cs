using UnityEngine;

public class bScoreAnimate : MonoBehaviour {
	private UILabel m_myLabel;
	// Use this for initialization
	void Start () {
		m_myLabel = GetComponent<UILabel>();
	}
	
	public void AnimateMe ()
	{
		// Punch is nearly flat on x and y and leaves z alone.
		iTween.PunchScale (gameObject, new Vector3 (1.005f, 1.005f, 1.0f), 0.5f);			
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
