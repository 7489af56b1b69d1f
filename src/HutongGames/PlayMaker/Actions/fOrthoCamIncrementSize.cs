/*
 * Changes an orthographic camera's size by one step. OnEnter takes the FSM owner's Camera and
 * checks that it is orthographic; on a missing object, a missing camera or a perspective camera,
 * it logs an error and finishes. Otherwise the first OnUpdate adds the step, clamps the size into
 * the min–max range and finishes.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Schemata")]
    public class fOrthoCamIncrementSize : FsmStateAction
    {
        public FsmOwnerDefault gameObject;
        public float _orthoCamSizeMin;
        public float _orthoCamSizeMax;
        public float _deltaSize;    

        private GameObject m_unityGameObj;
        private Camera     m_camera;

        public override void OnEnter()
        {
            m_unityGameObj = Fsm.GetOwnerDefaultTarget(this.gameObject);

            if (!m_unityGameObj)
            {
                Debug.LogError ("OrthoCamIncrementSize: missing unity game object!");
                this.Finish();
                return;
            }

            m_camera = m_unityGameObj.GetComponent<Camera>();
            if (!m_camera)
            {
                Debug.LogError ("OrthoCamIncrementSize: missing camera component!");
                this.Finish();
                return;
            }

            if (!m_camera.isOrthoGraphic)
            {
                Debug.LogError ("OrthoCamIncrementSize: camera is not orthographic!");
                this.Finish();
                return;
            }
        }

        public override void OnUpdate()
        {
            // The step may be negative to shrink the view. Example: size 5, step 2 and max 6 gives
            // 7, which the clamp brings back to 6.
            m_camera.orthographicSize += _deltaSize;
            m_camera.orthographicSize = Mathf.Clamp(m_camera.orthographicSize, _orthoCamSizeMin, _orthoCamSizeMax);

            this.Finish();
        }

        public override void OnExit()
        {
        }
    }
}
