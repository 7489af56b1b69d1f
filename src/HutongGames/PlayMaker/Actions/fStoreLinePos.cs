/*
 * Turns the line cursor's local x position into a column number on state entry and stores it in an
 * FSM int. x is halved and rounded up, so x 7 gives 4 and x 8 also gives 4. The action does not
 * finish itself.
 */
using HutongGames.PlayMaker;
using Rotorz.Tile;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [Tooltip("I forgot to comment on this FSM action")]
    [ActionCategory("Schemata")]
    public class fStoreLinePos : FsmStateAction
    {
        [Tooltip("Line Bar")]
        [RequiredField]
        public FsmGameObject linecursor;

        [Tooltip("Store Line Bar")]
        [RequiredField]
        public FsmInt storeline;

        public override void OnEnter()
        {
            storeline.Value = (int)Mathf.Ceil(linecursor.Value.transform.localPosition.x / 2);
        }

        public override void OnUpdate()
        {
        }

        public override void OnExit()
        {

        }
    }
}
