using HutongGames.PlayMaker;
using UnityEngine;
using System.IO;

namespace HutongGames.PlayMaker.Actions
{
    [Tooltip("I forgot to comment on this FSM action")]
    [ActionCategory("Schemata")]
    public class fOpenFile : FsmStateAction
    {
        /// <summary>
        /// Path picked in the browser, or null until one is chosen.
        /// </summary>
        public static string m_textPath;

        protected FileBrowser m_fileBrowser;

        [SerializeField]
        protected Texture2D m_directoryImage;
        [SerializeField]
        protected Texture2D m_fileImage;
        /// <summary>
        /// Called by the FSM each GUI pass until a file is chosen: draws the browser while one is
        /// open and the file row otherwise.
        /// </summary>
        public override void OnGUI()
        {
            if (m_fileBrowser != null) {
                m_fileBrowser.OnGUI();
            } else {
                OnGUIMain();
            }
        }

        protected void OnGUIMain()
        {
            GUILayout.BeginHorizontal();
            GUILayout.Label("Text File", GUILayout.Width(100));
            GUILayout.FlexibleSpace();
            GUILayout.Label(m_textPath ?? "none selected");
            // Opens a fresh browser limited to .txt files each time the button is pressed,
            // replacing any open one.
            if (GUILayout.Button("...", GUILayout.ExpandWidth(false))) {
                m_fileBrowser = new FileBrowser(new Rect(100, 100, 600, 500), "Choose Text File", FileSelectedCallback);
                m_fileBrowser.SelectionPattern = "*.txt";
            }
            GUILayout.EndHorizontal();
        }

        /// <summary>
        /// Closing the browser by dropping the reference stops OnGUI from drawing it; the action
        /// finishes, so the FSM can go on to import the chosen file.
        /// </summary>
        protected void FileSelectedCallback(string path)
        {
            m_fileBrowser = null;
            m_textPath = path;
            Finish();
        }
        /// <summary>
        /// Executed when the state is first activated.
        /// </summary>
        #region IMGUI
        public override void OnEnter()
        {
        }

        /// <summary>
        /// Executed on each frame while the state is active.
        /// </summary>
        public override void OnUpdate()
        {
        }

        /// <summary>
        /// Executed when the state is exited.
        /// </summary>
        public override void OnExit()
        {
        }
        #endregion
    }
}
