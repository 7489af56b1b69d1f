// Small replacement for NGUI: EventDelegate, a saved call of a named method (no arguments) on a script,
// as NGUI's tweens, toggles and buttons run it when they finish, change or are clicked.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    private MonoBehaviour mTarget;
    private string mMethodName;

    public EventDelegate()
    {
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        Set(target, methodName);
    }

    public void Set(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
    }

    // Calls the method on its script (any access level); a destroyed script is skipped.
    internal void Execute()
    {
        if (mTarget == null || string.IsNullOrEmpty(mMethodName))
        {
            return;
        }
        if (!Messages.Send(mTarget, mMethodName, null, false))
        {
            Debug.LogError("EventDelegate: " + mTarget.GetType().Name + " has no method " + mMethodName);
        }
    }

    // Runs every delegate of the list, in order.
    internal static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        foreach (EventDelegate d in list.ToArray())
        {
            d.Execute();
        }
    }

    // Adds the delegate to the list unless the same call is already there.
    internal static void Add(List<EventDelegate> list, EventDelegate del)
    {
        foreach (EventDelegate d in list)
        {
            if (d == del || (d.mTarget == del.mTarget && d.mMethodName == del.mMethodName))
            {
                return;
            }
        }
        list.Add(del);
    }
}
