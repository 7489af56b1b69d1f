/*
 * Tracks touches on four hit boxes, keeping one state code and one touch slot per box. Each frame,
 * every newly begun touch is raycast into the 3D scene, and a box whose collider is hit is marked
 * as touched and remembers which entry of Input.touches hit it. After the touch scan, if any touch
 * exists, each box is passed to UpdateGameObj, which dispatches on its state. Only the polling
 * state calls a handler, Polling_ForTouch. The other touch phases and states take no action.
 */
using UnityEngine;

public class bMySwipeScript : MonoBehaviour
{
    /// <summary>
    /// State codes held per box in state[]; every box starts at polling_Touch in Start.
    /// </summary>
    const int polling_Touch = 0;
    const int on_Touch = 1;
    const int static_Touch = 2;
    const int moved_Touch = 3;
    const int release_Touch = 4;

    public GameObject HitBoxZ;
    public GameObject HitBoxX;
    public GameObject HitBoxC;
    public GameObject HitBoxV;

    /// <summary>
    /// HitBox, state and touchIndex are parallel arrays indexed 0 to 3 in the Z, X, C, V order
    /// assigned in Start.
    /// </summary>
    GameObject[] HitBox = new GameObject[4];
    int[] state = new int[4];
    int[] touchIndex = new int[4];

    float planeZ;

	void Start ()
    {
        HitBox[0] = HitBoxZ;
        HitBox[1] = HitBoxX;
        HitBox[2] = HitBoxC;
        HitBox[3] = HitBoxV;
        planeZ = HitBox[0].transform.position.z;
        for (int i = 0; i < 4; i += 1)
        {
           state[i] = polling_Touch;
        }
	}
	
	void Update ()
    {
		var bTouch = false;

        // bTouch turns true as soon as any touch exists this frame; with no touches the per-box
        // update below is skipped.
        for(int i = 0; i < Input.touchCount; i += 1)
        {
            bTouch = true;
            switch(Input.touches[i].phase)
            {
                case TouchPhase.Began:
                {
                    Ray ray = Camera.main.ScreenPointToRay(Input.touches[i].position);
                    RaycastHit raycastHit;
                    raycastHit = new RaycastHit();
                    Physics.Raycast(ray, out raycastHit, Mathf.Infinity);
                    float planeY = ray.GetPoint(raycastHit.distance).y;
                    // With no hit, the collider stays null and the switch ends here, so no box
                    // changes state.
                    if (raycastHit.collider == null)
                        break;
                    for(int j = 0; j < 4; j += 1)
                    {
                        // A box already in on_Touch keeps its first touch slot; only boxes not yet
                        // touched take index i.
                        if (state[j] != on_Touch)
                        {
                            if (HitBox[j] == raycastHit.collider.gameObject)
                            {
                                state[j] = on_Touch;
                                touchIndex[j] = i;
                            }
                        }
                    }
                    break;
                }
                case TouchPhase.Ended:
                {
                    break;
                }
                case TouchPhase.Moved:
                {
                    break;
                }
                case TouchPhase.Stationary:
                {
                    break;
                }
                case TouchPhase.Canceled:
                {
                    break;
                }
                default:
                {
                    break;
                }
            }
        }

        if(bTouch == false)            
           return;

        // Each box runs its state step in index order.
        for(int i = 0; i < 4; i += 1)
           UpdateGameObj(i);
	}

    void UpdateGameObj(int index)
    {
        if (state[index] == polling_Touch)
        {
           Polling_ForTouch(index);
        }
        else if (state[index] == on_Touch)
        {
        }
        else if (state[index] == static_Touch)
        { 
   
        }
        else if (state[index] == moved_Touch)
        {
        }
        else if (state[index] == release_Touch)
        {

        }
    }

    void Polling_ForTouch(int index)
    {

    }
}
