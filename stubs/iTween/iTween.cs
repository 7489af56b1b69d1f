// Small replacement for iTween: each call adds an iTween component to the object; over the frames (after its
// delay) it moves, scales or rotates the transform, fades the AudioSource's volume and pitch, or punches and
// shakes, with the chosen ease; at the end it sends "oncomplete" (with "oncompleteparams") to
// "oncompletetarget" (default: the tweened object) and removes itself. Destroying the component stops it.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    // The eases the game names; easeOutExpo is the one used when none is given.
    public enum EaseType
    {
        linear,
        easeInOutCubic,
        easeOutExpo,
    }

    // Only "none" (play once) is used by the game.
    public enum LoopType
    {
        none,
    }

    private enum Kind
    {
        MoveTo,
        MoveBy,
        ScaleTo,
        RotateTo,
        RotateBy,
        AudioTo,
        PunchScale,
        ShakePosition,
        ShakeScale,
    }

    private Kind kind;

    // Arguments, read when the call is made.
    private bool hasVector;
    private Vector3 vector;
    private float? x;
    private float time = 1f;
    private float speed;
    private float delay;
    private EaseType ease = EaseType.easeOutExpo;
    private bool isLocal;
    private float volume = 1f;
    private float pitch = 1f;
    private string onComplete;
    private GameObject onCompleteTarget;
    private object onCompleteParams;

    // Running state.
    private bool running;
    private bool finished;
    private float waited;
    private float elapsed;
    private float lastEased;
    private Vector3 start;
    private Vector3 change;
    private AudioSource source;
    private float startVolume;
    private float startPitch;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        MoveTo(target, Hash("position", position, "time", time));
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.MoveTo, "position", args);
    }

    public static void MoveBy(GameObject target, Hashtable args)
    {
        Launch(target, Kind.MoveBy, "amount", args);
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        ScaleTo(target, Hash("scale", scale, "time", time));
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.ScaleTo, "scale", args);
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.RotateTo, "rotation", args);
    }

    // The amount is in whole turns: 0.25 is a quarter turn.
    public static void RotateBy(GameObject target, Hashtable args)
    {
        Launch(target, Kind.RotateBy, "amount", args);
    }

    public static void AudioTo(GameObject target, float volume, float pitch, float time)
    {
        AudioTo(target, Hash("volume", volume, "pitch", pitch, "time", time));
    }

    public static void AudioTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.AudioTo, null, args);
    }

    public static void PunchScale(GameObject target, Vector3 amount, float time)
    {
        Launch(target, Kind.PunchScale, "amount", Hash("amount", amount, "time", time));
    }

    public static void ShakePosition(GameObject target, Vector3 amount, float time)
    {
        Launch(target, Kind.ShakePosition, "amount", Hash("amount", amount, "time", time));
    }

    public static void ShakeScale(GameObject target, Vector3 amount, float time)
    {
        Launch(target, Kind.ShakeScale, "amount", Hash("amount", amount, "time", time));
    }

    // The table is read now: the caller may change and reuse it for its next call.
    private static void Launch(GameObject target, Kind kind, string vectorKey, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        if (vectorKey != null && args.Contains(vectorKey))
        {
            tween.hasVector = true;
            tween.vector = (Vector3)args[vectorKey];
        }
        tween.x = GetFloat(args, "x");
        tween.time = GetFloat(args, "time") ?? tween.time;
        tween.speed = GetFloat(args, "speed") ?? 0f;
        tween.delay = GetFloat(args, "delay") ?? 0f;
        tween.volume = GetFloat(args, "volume") ?? tween.volume;
        tween.pitch = GetFloat(args, "pitch") ?? tween.pitch;
        if (args.Contains("easetype"))
        {
            object e = args["easetype"];
            tween.ease = e is string ? (EaseType)Enum.Parse(typeof(EaseType), (string)e, true) : (EaseType)e;
        }
        if (args.Contains("islocal"))
        {
            tween.isLocal = (bool)args["islocal"];
        }
        tween.onComplete = args["oncomplete"] as string;
        tween.onCompleteTarget = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : target;
        tween.onCompleteParams = args["oncompleteparams"];
    }

    private static float? GetFloat(Hashtable args, string key)
    {
        return args.Contains(key) ? Convert.ToSingle(args[key]) : (float?)null;
    }

    void Update()
    {
        if (finished)
        {
            return;
        }
        if (!running)
        {
            waited += Time.deltaTime;
            if (waited < delay)
            {
                return;
            }
            Begin();
        }
        elapsed += Time.deltaTime;
        float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
        Apply(t);
        if (t >= 1f)
        {
            Complete();
        }
    }

    // The vector argument with its x override (the only one the game passes), over a base value.
    private Vector3 Resolve(Vector3 baseValue)
    {
        Vector3 v = hasVector ? vector : baseValue;
        if (x.HasValue)
        {
            v.x = x.Value;
        }
        return v;
    }

    // Takes the start values when the delay is over; an older tween of the same kind on the object is stopped.
    private void Begin()
    {
        running = true;
        foreach (iTween other in GetComponents<iTween>())
        {
            if (other != this && other.running && other.kind == kind)
            {
                Destroy(other);
                other.finished = true;
            }
        }
        switch (kind)
        {
            case Kind.MoveTo:
                start = isLocal ? transform.localPosition : transform.position;
                change = Resolve(start) - start;
                break;
            case Kind.MoveBy:
                change = Resolve(Vector3.zero);
                break;
            case Kind.ScaleTo:
                start = transform.localScale;
                change = Resolve(start) - start;
                break;
            case Kind.RotateTo:
                start = isLocal ? transform.localEulerAngles : transform.eulerAngles;
                Vector3 end = Resolve(start);
                change = new Vector3(ShortAngle(end.x - start.x), ShortAngle(end.y - start.y), ShortAngle(end.z - start.z));
                break;
            case Kind.RotateBy:
                change = Resolve(Vector3.zero) * 360f;
                break;
            case Kind.AudioTo:
                source = GetComponent<AudioSource>();
                if (source == null)
                {
                    Debug.LogError("iTween.AudioTo: " + name + " has no AudioSource");
                }
                else
                {
                    startVolume = source.volume;
                    startPitch = source.pitch;
                }
                break;
            case Kind.PunchScale:
            case Kind.ShakeScale:
                start = transform.localScale;
                change = Resolve(Vector3.zero);
                break;
            case Kind.ShakePosition:
                start = isLocal ? transform.localPosition : transform.position;
                change = Resolve(Vector3.zero);
                break;
        }
        if (speed > 0f && kind != Kind.AudioTo)
        {
            time = change.magnitude / speed;
        }
    }

    // Writes the tween's value at time fraction t (0 to 1).
    private void Apply(float t)
    {
        float e = Ease(t);
        switch (kind)
        {
            case Kind.MoveTo:
                SetPosition(start + change * e);
                break;
            case Kind.MoveBy:
                // Steps along the object's own axes, so other movement of the object is kept.
                transform.Translate(change * (e - lastEased));
                break;
            case Kind.ScaleTo:
                transform.localScale = start + change * e;
                break;
            case Kind.RotateTo:
                if (isLocal)
                {
                    transform.localEulerAngles = start + change * e;
                }
                else
                {
                    transform.eulerAngles = start + change * e;
                }
                break;
            case Kind.RotateBy:
                transform.Rotate(change * (e - lastEased));
                break;
            case Kind.AudioTo:
                if (source != null)
                {
                    source.volume = Mathf.Lerp(startVolume, volume, e);
                    source.pitch = Mathf.Lerp(startPitch, pitch, e);
                }
                break;
            case Kind.PunchScale:
                // A swing that dies away: three back-and-forths, zero at both ends.
                transform.localScale = start + change * ((1f - t) * Mathf.Sin(t * 6f * Mathf.PI));
                break;
            case Kind.ShakePosition:
                SetPosition(start + Shake(t));
                break;
            case Kind.ShakeScale:
                transform.localScale = start + Shake(t);
                break;
        }
        lastEased = e;
    }

    private void SetPosition(Vector3 p)
    {
        if (isLocal)
        {
            transform.localPosition = p;
        }
        else
        {
            transform.position = p;
        }
    }

    // A random offset within the amount, shrinking to nothing at the end.
    private Vector3 Shake(float t)
    {
        float left = 1f - t;
        return new Vector3(UnityEngine.Random.Range(-change.x, change.x) * left,
            UnityEngine.Random.Range(-change.y, change.y) * left,
            UnityEngine.Random.Range(-change.z, change.z) * left);
    }

    private float Ease(float t)
    {
        if (t >= 1f)
        {
            return 1f;
        }
        switch (ease)
        {
            case EaseType.easeInOutCubic:
                if (t < 0.5f)
                {
                    return 4f * t * t * t;
                }
                float u = 2f - 2f * t;
                return 1f - u * u * u / 2f;
            case EaseType.easeOutExpo:
                return 1f - Mathf.Pow(2f, -10f * t);
            default:
                return t;
        }
    }

    // The turn from one angle to another the short way round, in -180..180 degrees.
    private static float ShortAngle(float degrees)
    {
        float d = degrees % 360f;
        if (d > 180f)
        {
            d -= 360f;
        }
        else if (d < -180f)
        {
            d += 360f;
        }
        return d;
    }

    private void Complete()
    {
        finished = true;
        running = false;
        Destroy(this);
        if (string.IsNullOrEmpty(onComplete) || onCompleteTarget == null)
        {
            return;
        }
        onCompleteTarget.SendMessage(onComplete, onCompleteParams, SendMessageOptions.DontRequireReceiver);
    }
}
