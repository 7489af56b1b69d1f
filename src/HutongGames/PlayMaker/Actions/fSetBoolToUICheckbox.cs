/*
 * Copies the current value of an NGUI UIToggle into a Bool FSM variable. The copy is made on
 * entry; with everyFrame off the action then finishes, and with it on the copy is repeated on each
 * update while the state is active.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Schemata")]
	[Tooltip("Sets the value of a Bool Variable to NGUI's UICheckbox's current value")]
	public class fSetBoolToUICheckbox : FsmStateAction
	{
        [UIHint(UIHint.Variable)]
        [RequiredField()]
        public FsmBool boolVariable;

        [RequiredField()]
        public UIToggle nguiToggle;

        private UnityEngine.GameObject m_unityGameObj;

		[Tooltip ("Repeat every frame while the state is active.")]
		public bool everyFrame;

		public override void OnEnter ()
        {
            boolVariable.Value = nguiToggle.value;
		
			if (!everyFrame)
            {
                Finish();
            }
		}

		public override void OnUpdate()
		{
            boolVariable.Value = nguiToggle.value;
		}

        public override void OnExit()
        {

        }
	}
}
