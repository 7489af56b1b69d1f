// Small replacement for PlayMaker: FSM variables, events and the owner-or-other GameObject choice.
// A variable is a reference type so that several actions (and the FSM's table) can share one instance.
using UnityEngine;

namespace HutongGames.PlayMaker
{
    /// <summary>Base of the variables an Fsm keeps in its table by name.</summary>
    public abstract class NamedVariable
    {
    }

    public class FsmInt : NamedVariable
    {
        public int Value { get; set; }

        public static implicit operator FsmInt(int value)
        {
            return new FsmInt { Value = value };
        }
    }

    public class FsmBool : NamedVariable
    {
        public bool Value { get; set; }

        public static implicit operator FsmBool(bool value)
        {
            return new FsmBool { Value = value };
        }
    }

    public class FsmFloat : NamedVariable
    {
        public float Value { get; set; }
    }

    public class FsmObject : NamedVariable
    {
        public Object Value { get; set; }
    }

    public class FsmGameObject : NamedVariable
    {
        public GameObject Value { get; set; }
    }

    public class FsmVector3 : NamedVariable
    {
        public Vector3 Value { get; set; }
    }

    /// <summary>An event, known by its name; a state's transitions are keyed by that name.</summary>
    public class FsmEvent
    {
        public FsmEvent(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    /// <summary>Which GameObject an action works on: the FSM's own unless GameObject is set.</summary>
    public class FsmOwnerDefault
    {
        public GameObject GameObject;
    }
}
