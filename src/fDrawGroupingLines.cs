/*
 * Draws each stored group line as a red immediate-mode GL line after the camera it is attached to
 * renders, so lines added by grouping or import show on the next frame.
 */
using UnityEngine;

public class fDrawGroupingLines : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}

    void OnPostRender()
    {
        foreach (var x in fnotecontainer.grouplinesinfo)
        {
            GL.Begin(GL.LINES);

            GL.Color(Color.red);
            GL.Vertex3(x.linestart.x, x.linestart.y, x.linestart.z);
            GL.Vertex3(x.lineend.x, x.lineend.y, x.lineend.z);
            GL.End();
        }
    }

    void OnDrawGizmos()
    {

    }
	
}
