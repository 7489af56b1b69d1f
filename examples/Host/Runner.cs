// Runs frames of a scene and applies a script's input at its times (lines `SECONDS COMMAND ARGS`, `#` comments).
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

public static class Runner
{
    /// <summary>Runs the script's lines against the scene; false (after reporting the line) on a malformed line.</summary>
    public static bool Run(Scene scene, string[] lines, TextWriter w)
    {
        // Lines run in order and time only moves forward. A line whose time is already past runs
        // at once, at the current time.
        for (int n = 0; n < lines.Length; n++)
        {
            string line = lines[n];
            // Everything after '#' is dropped, so whole-line and trailing comments both work.
            int hash = line.IndexOf('#');
            if (hash >= 0)
                line = line.Substring(0, hash);
            // Runs of spaces or tabs count as one separator, and blank or comment-only lines are
            // skipped.
            string[] p = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (p.Length == 0)
                continue;
            float at;
            // A line needs a time and a command; the invariant culture makes "1.5" parse the same
            // everywhere.
            if (p.Length < 2 || !float.TryParse(p[0], NumberStyles.Float, CultureInfo.InvariantCulture, out at))
                return Bad(w, n, lines[n]);
            // Frames run first, so the command's input is set at its time and seen on the next
            // frame.
            RunUntil(at);
            // Once the game quits, the remaining lines are ignored and the run still counts as a
            // success.
            if (Application.quitRequested)
                return true;
            try
            {
                // Apply returns false for an unknown command or a wrong argument count.
                if (!Apply(scene, p, w))
                    return Bad(w, n, lines[n]);
            }
            catch (FormatException)
            {
                // float.Parse, int.Parse, and Down throw FormatException on bad text; these are
                // reported as a bad line.
                return Bad(w, n, lines[n]);
            }
            catch (ArgumentException)
            {
                // Enum.Parse throws ArgumentException for an unknown name, e.g. `key foo down`.
                return Bad(w, n, lines[n]);
            }
        }
        // One more frame, so the last command's input is seen.
        Engine.Step();
        return true;
    }

    /// <summary>Runs frames until the clock reaches the given second (or the game quits).</summary>
    public static void RunUntil(float seconds)
    {
        // The half-step margin absorbs float rounding. With a step of 0.02 and a target of 1.0,
        // the loop stops once Time.time reaches 0.99 rather than running a further frame.
        while (Time.time + Time.fixedDeltaTime / 2 < seconds && !Application.quitRequested)
            Engine.Step();
    }

    static bool Bad(TextWriter w, int n, string line)
    {
        // n is zero-based, so one is added. The text shown is the raw line, comment included.
        w.WriteLine("script line " + (n + 1) + ": cannot read '" + line.Trim() + "'");
        return false;
    }

    static float F(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    static bool Down(string s)
    {
        // Only lowercase "down" and "up" are accepted.
        if (s != "down" && s != "up")
            throw new FormatException();
        return s == "down";
    }

    static bool Apply(Scene scene, string[] p, TextWriter w)
    {
        // The arguments after the command are joined with single spaces, so `5 click Start  Game`
        // clicks "Start Game".
        string rest = p.Length > 2 ? string.Join(" ", p, 2, p.Length - 2) : "";
        switch (p[1])
        {
        case "key":
            if (p.Length != 4) return false;
            // Key names are case-insensitive, e.g. `1 key space down`.
            Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), p[2], true), Down(p[3]));
            return true;
        case "mouse":
            if (p.Length != 6) return false;
            // The pointer moves before the button changes, so a press lands at the new position.
            Input.SetMousePosition(new Vector3(F(p[4]), F(p[5]), 0));
            Input.SetMouseButton(int.Parse(p[2]), Down(p[3]));
            return true;
        case "mousemove":
            if (p.Length != 4) return false;
            Input.SetMousePosition(new Vector3(F(p[2]), F(p[3]), 0));
            return true;
        case "touch":
            if (p.Length != 6) return false;
            // The form is `touch FINGER PHASE X Y`, e.g. `2 touch 0 began 280 468`.
            Input.SetTouch(int.Parse(p[2]), (TouchPhase)Enum.Parse(typeof(TouchPhase), p[3], true), new Vector2(F(p[4]), F(p[5])));
            return true;
        case "click":
            if (rest.Length == 0) return false;
            GUILayout.Click(rest);
            return true;
        case "focus":
            if (p.Length != 3 || (p[2] != "on" && p[2] != "off")) return false;
            Engine.SendApplicationFocus(p[2] == "on");
            return true;
        case "orientation":
            if (p.Length != 3) return false;
            Input.deviceOrientation = (DeviceOrientation)Enum.Parse(typeof(DeviceOrientation), p[2], true);
            return true;
        case "gyro":
            if (p.Length != 6) return false;
            Input.gyro.attitude = new Quaternion(F(p[2]), F(p[3]), F(p[4]), F(p[5]));
            return true;
        case "gravity":
            if (p.Length != 5) return false;
            Input.gyro.gravity = new Vector3(F(p[2]), F(p[3]), F(p[4]));
            return true;
        case "event":
            // Scenes that never set Fsm reject `event` and `set` as bad lines.
            if (p.Length != 3 || scene.Fsm == null) return false;
            try
            {
                scene.Fsm.Fsm.Event(p[2]);
            }
            catch (Exception e)
            {
                // As in the frame loop: an exception from the game's code is logged and the script goes on.
                Debug.LogError(e.ToString());
            }
            return true;
        case "set":
            if (p.Length != 4 || scene.Fsm == null) return false;
            return Set(scene.Fsm, p[2], p[3]);
        case "dump":
            if (rest.Length == 0)
            {
                // A header with the clock to two decimals separates each dump.
                w.WriteLine("== dump at " + Time.time.ToString("F2", CultureInfo.InvariantCulture) + " s");
                scene.Dump(w);
            }
            else
            {
                DumpObject(rest, w);
            }
            return true;
        }
        return false;
    }

    /// <summary>Sets a named FSM variable from the script's text.</summary>
    static bool Set(PlayMakerFSM fsm, string name, string value)
    {
        object v = fsm.Fsm.GetVariable(name);
        if (v == null)
            return false;
        // The value is set through the variable's Value property, found by reflection. Only int,
        // float, and bool variables can be set; any other type makes the line bad.
        PropertyInfo prop = v.GetType().GetProperty("Value");
        Type t = prop.PropertyType;
        object parsed;
        if (t == typeof(int)) parsed = int.Parse(value, CultureInfo.InvariantCulture);
        else if (t == typeof(float)) parsed = F(value);
        else if (t == typeof(bool)) parsed = bool.Parse(value);
        else return false;
        try
        {
            // Reflection wraps an exception from the setter. It is logged as the game's own error
            // and the line still counts as read.
            prop.SetValue(v, parsed);
        }
        catch (TargetInvocationException e)
        {
            Debug.LogError((e.InnerException ?? e).ToString());
        }
        return true;
    }

    /// <summary>`dump NAME`: the object's active flag, transform and each component's public fields.</summary>
    public static void DumpObject(string name, TextWriter w)
    {
        GameObject go = GameObject.Find(name);
        if (go == null)
        {
            w.WriteLine(name + ": not found");
            return;
        }
        Transform t = go.transform;
        // Vector3's own ToString is used here, not Proto.V.
        w.WriteLine(name + ": active " + go.activeSelf + ", position " + t.position + ", rotation " + t.eulerAngles + ", scale " + t.localScale);
        foreach (Component c in go.GetComponents<Component>())
        {
            if (c is Transform)
                continue;
            w.Write("  " + c.GetType().Name + ":");
            // Only public instance fields are listed, not properties.
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                w.Write(" " + f.Name + "=" + Show(f.GetValue(c)));
            w.WriteLine();
        }
    }

    static string Show(object v)
    {
        if (v == null)
            return "null";
        if (v is UnityEngine.Object)
            return ((UnityEngine.Object)v) == null ? "null" : ((UnityEngine.Object)v).name;
        if (v is Array)
            return "[" + ((Array)v).Length + "]";
        if (v is float)
            return ((float)v).ToString("0.###", CultureInfo.InvariantCulture);
        return v.ToString();
    }
}
