using UnityEngine;

public class bRotateAroundTarget : MonoBehaviour 
{
	public GameObject target;
	public float offset;
	public float rotateSpeed;
	public Vector3 rotationAxis;
	
	// Use this for initialization
	void Start ()	
	{
	
	}

	// Update is called once per frame
	void Update ()	
	{

		// Offset is overwritten every frame, so the inspector value has no effect.
		offset = Mathf.Sin (Time.time);
		
		transform.localPosition = rotationAxis * offset;
		
		Vector3 pivot = target.transform.position;
		// The orbit step is frame-rate independent through deltaTime.
		transform.RotateAround (pivot, rotationAxis, rotateSpeed * Time.deltaTime);
	}
}
