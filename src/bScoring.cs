/*
 * Each frame walks the melody note lanes from indexes[0] to indexes[1] inclusive. It destroys a
 * lane's oldest note once its collider's far z edge is less than 4 units ahead of the camera.
 */
using UnityEngine;

public class bScoring : MonoBehaviour
{
	public int[] indexes;
	public static int count = 0;
	
	// Use this for initialization
	void Start()	
	{
	
	}

	// Update is called once per frame
	void Update()	
	{
		// Only the head of each lane list is checked, so each lane loses at most one note per
		// frame.
		for(int i = indexes[0], j=0; i <= indexes[1]; ++i, ++j)
		{
			if(GlobalData.g_melodyNotes[i].Count == 0)
			{
				continue;
			}
			
			if(GlobalData.g_melodyNotes[i][0].gameObj == null)
			{
				continue;
			}
			
			BoxCollider c = GlobalData.g_melodyNotes[i][0].gameObj.GetComponent<BoxCollider>();
			
			if(GlobalData.g_melodyNotes[i][0].gameObj.collider == null)
			{
				continue;
			}
			
			float currMaxZ = c.bounds.max.z;
			
			//remove when they pass the camera
			if(currMaxZ < Camera.main.transform.position.z + 4.0f)
			{
				// The collider is destroyed first, then the object, then the list entry, so the
				// next note becomes the lane's head.
				DestroyImmediate(GlobalData.g_melodyNotes[i][0].gameObj.collider);
				DestroyImmediate(GlobalData.g_melodyNotes[i][0].gameObj.gameObject);
				GlobalData.g_melodyNotes[i].RemoveAt(0);
			}
			
		}//for
	}
}
