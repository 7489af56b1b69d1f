// Small replacement for PlayMaker: the base of every action a state runs. The Fsm calls OnEnter when
// the state is entered, OnUpdate each frame and OnGUI each GUI pass until the action calls Finish(),
// and OnExit when the state is left.
namespace HutongGames.PlayMaker
{
    public abstract class FsmStateAction
    {
        /// <summary>The FSM whose state holds this action (set when the state is added).</summary>
        public Fsm Fsm { get; internal set; }

        internal bool finished;

        /// <summary>Marks this action done for the current stay in its state.</summary>
        public void Finish()
        {
            finished = true;
        }

        public virtual void Reset()
        {
        }

        public virtual void OnEnter()
        {
        }

        public virtual void OnUpdate()
        {
        }

        public virtual void OnGUI()
        {
        }

        public virtual void OnExit()
        {
        }
    }
}
