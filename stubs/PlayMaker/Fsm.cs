// Small replacement for PlayMaker: a finite state machine of named states, each with its actions and
// its event -> state transitions, plus a table of named variables. The host builds it in code
// (AddState, AddTransition, AddVariable) the way a scene file would have held it; the first state added is
// the one entered on Start.
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    public class Fsm
    {
        /// <summary>The event sent when every action of the active state has finished.</summary>
        const string FinishedEvent = "FINISHED";

        sealed class State
        {
            public string Name;
            public FsmStateAction[] Actions;
            public readonly Dictionary<string, string> Transitions = new Dictionary<string, string>();
        }

        readonly PlayMakerFSM owner;
        readonly Dictionary<string, State> states = new Dictionary<string, State>();
        readonly Dictionary<string, NamedVariable> variables = new Dictionary<string, NamedVariable>();
        State active;
        int entries;
        string startState;

        internal Fsm(PlayMakerFSM owner)
        {
            this.owner = owner;
        }

        /// <summary>Name of the state the FSM is in, or null before Start.</summary>
        public string ActiveStateName
        {
            get { return active == null ? null : active.Name; }
        }

        /// <summary>Adds a state running the given actions in order; the actions are bound to this FSM.</summary>
        public void AddState(string name, params FsmStateAction[] actions)
        {
            foreach (FsmStateAction action in actions)
            {
                action.Fsm = this;
            }
            states.Add(name, new State { Name = name, Actions = actions });
            if (startState == null)
            {
                startState = name;
            }
        }

        /// <summary>In state `state`, event `evt` leads to state `target`.</summary>
        public void AddTransition(string state, string evt, string target)
        {
            Find(state).Transitions[evt] = target;
        }

        /// <summary>Puts a variable in the table under the name; returns it, so actions can share it.</summary>
        public T AddVariable<T>(string name, T variable) where T : NamedVariable
        {
            variables[name] = variable;
            return variable;
        }

        /// <summary>The named variable, or null when the table has none.</summary>
        public NamedVariable GetVariable(string name)
        {
            NamedVariable v;
            return variables.TryGetValue(name, out v) ? v : null;
        }

        public FsmInt GetFsmInt(string name)
        {
            FsmInt v = GetVariable(name) as FsmInt;
            if (v == null)
            {
                throw new KeyNotFoundException("FSM has no int variable '" + name + "'");
            }
            return v;
        }

        /// <summary>The FSM's own GameObject, unless the FsmOwnerDefault names another.</summary>
        public GameObject GetOwnerDefaultTarget(FsmOwnerDefault ownerDefault)
        {
            if (ownerDefault != null && !ReferenceEquals(ownerDefault.GameObject, null))
            {
                return ownerDefault.GameObject;
            }
            return owner.gameObject;
        }

        public void Event(FsmEvent fsmEvent)
        {
            if (fsmEvent != null)
            {
                Event(fsmEvent.Name);
            }
        }

        /// <summary>
        /// Takes the active state's transition for the event, if it has one: OnExit of its actions, then
        /// the target is entered. Events with no transition, or sent while a state is being left, are
        /// ignored.
        /// </summary>
        public void Event(string eventName)
        {
            string target;
            if (eventName == null || active == null || !active.Transitions.TryGetValue(eventName, out target))
            {
                return;
            }
            State next = Find(target);
            State leaving = active;
            active = null;
            foreach (FsmStateAction action in leaving.Actions)
            {
                action.OnExit();
            }
            Enter(next);
        }

        /// <summary>Enters the start state (PlayMakerFSM.Start).</summary>
        internal void Start()
        {
            if (startState != null)
            {
                Enter(Find(startState));
            }
        }

        /// <summary>
        /// One frame: OnUpdate of each unfinished action, then FINISHED if all are done (also when the
        /// last one finished outside OnUpdate, e.g. in OnGUI or a callback).
        /// </summary>
        internal void Update()
        {
            if (active == null)
            {
                return;
            }
            if (EachUnfinished(action => action.OnUpdate()) && AllFinished())
            {
                Event(FinishedEvent);
            }
        }

        /// <summary>The GUI pass: OnGUI of each unfinished action.</summary>
        internal void OnGUI()
        {
            if (active == null)
            {
                return;
            }
            EachUnfinished(action => action.OnGUI());
        }

        /// <summary>Calls each unfinished action of the active state in order; false when one of them left the state.</summary>
        bool EachUnfinished(System.Action<FsmStateAction> call)
        {
            int entry = entries;
            foreach (FsmStateAction action in active.Actions)
            {
                if (!action.finished)
                {
                    call(action);
                    if (entry != entries)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        void Enter(State state)
        {
            active = state;
            int entry = ++entries;
            foreach (FsmStateAction action in state.Actions)
            {
                action.finished = false;
            }
            foreach (FsmStateAction action in state.Actions)
            {
                action.OnEnter();
                if (entry != entries)
                {
                    return;
                }
            }
            if (AllFinished())
            {
                Event(FinishedEvent);
            }
        }

        bool AllFinished()
        {
            foreach (FsmStateAction action in active.Actions)
            {
                if (!action.finished)
                {
                    return false;
                }
            }
            return true;
        }

        State Find(string name)
        {
            State state;
            if (!states.TryGetValue(name, out state))
            {
                throw new KeyNotFoundException("FSM has no state '" + name + "'");
            }
            return state;
        }
    }
}
