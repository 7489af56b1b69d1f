/*
 * On each left mouse press, casts a ray from the cursor. If the ray hits mContainer, starts an
 * eased iTween rotation of this object by a quarter turn around x.
 */
using UnityEngine;
using System.Collections;

public class fButtonMotion : MonoBehaviour {
	public LayerMask mLayer;
	public GameObject mContainer;
	private GameObject mObj;
	private bool isAnimating;
	void Start () {
		mObj = this.gameObject;
		isAnimating = false;
	}
	void RotateComplete(){
		isAnimating = false;
	}
	void Update () {



		if(Input.GetMouseButtonDown(0)){
			int count = 1;
			for(int j =0; j< count; ++j){
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit = new RaycastHit();
				// The mask is inverted, so mLayer lists the layers to skip rather than the ones to
				// hit.
				bool result = Physics.Raycast(ray, out hit, Mathf.Infinity, ~mLayer.value); 
				if (result && hit.collider.gameObject == mContainer) {

					Hashtable args = new Hashtable();

					args.Add("easetype" , iTween.EaseType.easeInOutCubic);
					args.Add("looptype" , iTween.LoopType.none);
					args.Add("speed",300f);
					args.Add("x" , 0.25f);
					iTween.RotateBy(mObj , args);

				}
			}
		}

	}
}
