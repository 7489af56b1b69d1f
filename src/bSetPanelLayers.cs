using UnityEngine;

public class bSetPanelLayers : MonoBehaviour {
	public UIPanel[] panels;

	// Use this for initialization
	void Start () {
		// Exactly seven panels are required, mapped to layers Lane1 to Lane7.
		for(int i=0; i < GlobalData.LaneNum; ++ i)
		{
			// Those layer names must exist, or NameToLayer returns -1.
			panels[i].gameObject.layer = LayerMask.NameToLayer("Lane" + (i + 1));					
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
