using UnityEngine;


public class AnimatedUVs : MonoBehaviour
{
	
	public Vector2 uvAnimationRate = new Vector2 (1.0f, 0.0f);//animating the textures speed/direction
	public string textureName = "_MainTex";
	public GameObject obj;
	Vector2 uvOffset = Vector2.zero;//the current offset of the uv's
	Vector2 tiling = Vector2.one;//the tiling scale of the uv's

	bool isInitialCursorSet = false;
	
	/// <summary>
	/// Puts the cursor back to the system default and visible when the app quits.
	/// </summary>
	void OnApplicationQuit ()
	{
		//reset the cursor on app quit, cleanup
		PlayerPrefs.Save ();
		Cursor.SetCursor (null, Vector2.zero, CursorMode.Auto);
		Screen.showCursor=true;
	}

	void Update ()
	{
		//this function animates the material uvs, it moves the offset at a given rate, the wrapping code in the if statement keeps the x uv coordinate from running below -1
		uvOffset += (uvAnimationRate * Time.smoothDeltaTime);
		//check it's withing the rage and adjust to keep in range, then re set and set the scale of the animation
		if (uvOffset.x<-1.0f){
			// Only leftward drift is wrapped. For example, at -1.2 it becomes -0.2, so x stays at
			// or above -1. A positive x rate is never wrapped.
			uvOffset.x++;			
		}		
		// sharedMaterial changes the material every renderer using it shares, so all of them
		// scroll together.
		obj.renderer.sharedMaterial.SetTextureOffset(textureName,uvOffset);
		obj.renderer.sharedMaterial.SetTextureScale(textureName,tiling);
	}
}
