using UnityEngine;

public class bDiscoBallSpinner : MonoBehaviour
{
    private Vector3 lastMousePos;
    private Vector3 deltaMouse;

    public float mouseDragAdder = 10.0f;
    public float mouseDragTorqueMultiplier = 30.0f;
    private float mouseSwipeThreshold = 1.0f;
    private float touchSwipeThreshold = 8.0f;

    void Start()
    {
    }

    void Update()
    {
        // Spinning is handled only in the main scene.
        if (GlobalData.g_CurrScene != Schemata.SCENE.e_MAIN)
            return;

        // this is a nice thing to have for debugging but if I actually want to show the disco ball, I shouldnt be able to move it with my mouse...
        if (Input.GetMouseButtonDown(0))
        {
            lastMousePos = Input.mousePosition;
        }
        else if  (Input.GetMouseButton(0))
        {
            // Mouse movement since the last frame.
            deltaMouse = (Input.mousePosition - lastMousePos);

            if (Mathf.Abs(deltaMouse.x) >= mouseSwipeThreshold)
            {
                // The adder biases the torque. With the defaults, a 2-pixel drag gives 30 * 2 + 10
                // = 70, and a -1 drag gives -20, before dt.
                rigidbody.AddTorque(-Vector3.up * (mouseDragTorqueMultiplier * deltaMouse.x + mouseDragAdder) * Time.smoothDeltaTime);
            }


            // Reset so the next delta covers one frame only.
            lastMousePos = Input.mousePosition;
        }
    }
}
