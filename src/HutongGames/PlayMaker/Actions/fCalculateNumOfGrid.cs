/*
 * Exposes a required line cursor game object field, but does nothing on entry, update or exit and
 * never calls Finish.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Schemata")]
	[Tooltip("I forgot to comment on this FSM action")]
    public class fCalculateNumOfGrid: FsmStateAction
	{
		
		[RequiredField]
		[Tooltip("Line Bar")]
		public FsmGameObject linecursor;
		
		public override void OnEnter()
		{

		}
		
		public override void OnUpdate()
		{
		}
		
		public override void OnExit()
		{
       
		}
	}
}
