// Plain stand-in for Unity's engine (UnityEngine): Camera. Nothing is drawn; it maps screen
// points (Screen.width x Screen.height pixels, origin bottom left) to world rays and points, for
// orthographic and perspective projections, from its transform.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;

        /// <summary>The first enabled Camera on an active object tagged "MainCamera", or null.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera camera = go.activeInHierarchy ? go.GetComponent<Camera>() : null;
                    if (camera != null && camera.enabled)
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        public bool isOrthoGraphic
        {
            get { return orthographic; }
        }

        public float aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        /// <summary>
        /// The world point at screen position (x, y) and position.z world units in front of the
        /// camera (along its forward axis).
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewPoint(position, position.z);
        }

        /// <summary>The ray from the near plane through the screen point.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 origin = ViewPoint(position, nearClipPlane);
            Vector3 direction = orthographic ? transform.forward : (origin - transform.position).normalized;
            return new Ray(origin, direction);
        }

        private Vector3 ViewPoint(Vector3 screen, float depth)
        {
            Transform t = transform;
            float nx = screen.x / Screen.width * 2f - 1f;
            float ny = screen.y / Screen.height * 2f - 1f;
            float halfHeight = orthographic
                ? orthographicSize
                : depth * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            return t.position + t.forward * depth + t.right * (nx * halfHeight * aspect) + t.up * (ny * halfHeight);
        }
    }
}
