using UnityEngine;

public class bToggleChildrenActive : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	    // Every frame flips each child's active state, so children blink on alternate frames.
	    for (int i = 0; i < transform.childCount; i++)
	    {
	        transform.GetChild(i).gameObject.SetActive(!transform.GetChild(i).gameObject.activeInHierarchy);
	    }
	}
}
