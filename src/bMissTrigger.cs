/*
 * While another collider stays in this trigger, removes note index 0 of the lane given by how far
 * that collider's layer is past the "Lane1" layer.
 */
using UnityEngine;

public class bMissTrigger : MonoBehaviour
{
    public int whichIndex;

    void Start()
    {

    }

    void OnTriggerStay2D(Collider2D other)
    {
        {
            int lane = other.gameObject.layer - LayerMask.NameToLayer("Lane1");
            int index = 0;

            GlobalData.KillOffNote(lane, index);
        }
    }
}
