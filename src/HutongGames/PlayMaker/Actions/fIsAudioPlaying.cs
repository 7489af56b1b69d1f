/*
 * Sends isTrue or isFalse depending on whether audioSource is playing, once on entry and, when
 * everyFrame is set, again on every update.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Schemata")]
    [Tooltip("Checks if an audio clip is playing or not")]

    //Class name must match file name.
    public class fIsAudioPlaying : FsmStateAction
    {
        [Tooltip("The audio source we are checking")]
        [RequiredField]
        public AudioSource audioSource;

        // message to send
        [Tooltip("Event to send if the Bool variable is True.")]
        public FsmEvent isTrue;

        [Tooltip("Event to send if the Bool variable is False.")]
        public FsmEvent isFalse;

        [Tooltip("Repeat every frame while the state is active.")]
        public bool everyFrame;

        public override void OnEnter()
        {
            Fsm.Event(audioSource.isPlaying ? isTrue : isFalse);

            // Finishing here stops PlayMaker from calling OnUpdate, so without everyFrame the
            // check runs only once.
            if (!everyFrame)
            {
                Finish();
            }

        }


        public override void OnUpdate()
		{
            Fsm.Event(audioSource.isPlaying ? isTrue : isFalse);

        }
        public override void OnExit()
		{			
		}
    }   
}
