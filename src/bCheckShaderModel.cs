/*
 * Each frame, shows the graphics shader level and compute shader support in this object's GUIText.
 */
using UnityEngine;

public class bCheckShaderModel : MonoBehaviour
{
	void Start () 
	{
	}
	
	void Update () {

        string modelInfo = "Shader model: " + SystemInfo.graphicsShaderLevel.ToString() + ", Compute Shaders: " + SystemInfo.supportsComputeShaders.ToString();
        GetComponent<GUIText>().text = modelInfo;
	}
}
