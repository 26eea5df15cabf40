// Replacement for iTween (Bob Berkebile): one iTween component per tween on the tweened object, moving a value, position, scale or rotation over the engine's frames, shaking, or playing a sound, with "onstart"/"onupdate"/"oncomplete" sent by SendMessage.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInQuad,
        easeOutQuad,
        easeInOutQuad,
        easeInCubic,
        easeOutCubic,
        easeInOutCubic,
        easeOutExpo,
        linear,
        easeOutBack,
        easeInOutBack,
        easeOutElastic,
    }

    public enum LoopType
    {
        none,
        loop,
        pingPong,
    }

    enum Kind
    {
        Value,
        Move,
        MoveFrom,
        Scale,
        Rotate,
        Shake,
        Stab,
    }

    Kind mKind;
    Hashtable mArgs;
    float mTime;
    float mDelay;
    float mDelayLeft;
    EaseType mEase;
    LoopType mLoop;
    bool mLocal;
    bool mStarted;
    bool mStopped;
    bool mReverse;
    float mElapsed;
    // Start and end (for Shake: the start position and the amount). ValueTo keeps its value's
    // parts in a Vector3 and remembers the value's type.
    Vector3 mFrom;
    Vector3 mTo;
    System.Type mValueType;

    // Builds the argument table from name, value pairs; names ignore case ("Delay" = "delay").
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(args.Length / 2, System.StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    // Sends "onupdate" the value going from "from" to "to" (float, Vector2 or Vector3).
    public static void ValueTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Value);
    }

    // Moves to "position" and/or "x"/"y"/"z" (local position with "islocal").
    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Move);
    }

    // Jumps to "position"/"x"/"y"/"z" and moves back to where the object was.
    public static void MoveFrom(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.MoveFrom);
    }

    // Scales the local scale to "scale" and/or "x"/"y"/"z".
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Scale);
    }

    // Turns by "amount" or "x"/"y"/"z" whole turns (1 = 360 degrees).
    public static void RotateBy(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Rotate);
    }

    // Shakes the position randomly by up to "amount" or "x"/"y"/"z", dying down, then returns it.
    public static void ShakePosition(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Shake);
    }

    // Plays "audioclip" at "volume" and "pitch" through the object's AudioSource (one is added
    // if missing); the tween lasts as long as the clip.
    public static void Stab(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Stab);
    }

    // Ends every tween on the object where it is.
    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.Dispose();
        }
    }

    // Ends the object's tweens of one type ("value", "move", "scale", ...) where they are.
    public static void Stop(GameObject target, string type)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            if (tween.mKind.ToString().StartsWith(type, System.StringComparison.OrdinalIgnoreCase))
            {
                tween.Dispose();
            }
        }
    }

    static void Launch(GameObject target, Hashtable args, Kind kind)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.mKind = kind;
        tween.mArgs = args;
        tween.mTime = args.Contains("time") ? System.Convert.ToSingle(args["time"]) : 1f;
        tween.mDelay = args.Contains("delay") ? System.Convert.ToSingle(args["delay"]) : 0f;
        tween.mDelayLeft = tween.mDelay;
        tween.mEase = args.Contains("easetype") ? ParseEnum<EaseType>(args["easetype"]) : EaseType.easeOutExpo;
        tween.mLoop = args.Contains("looptype") ? ParseEnum<LoopType>(args["looptype"]) : LoopType.none;
        tween.mLocal = args.Contains("islocal") && (bool)args["islocal"];
    }

    static T ParseEnum<T>(object value) where T : struct
    {
        return value is T ? (T)value : (T)System.Enum.Parse(typeof(T), (string)value, true);
    }

    void Update()
    {
        if (mStopped)
        {
            return;
        }
        if (mDelayLeft > 0f)
        {
            mDelayLeft -= Time.deltaTime;
            return;
        }
        if (!mStarted)
        {
            TweenStart();
        }

        mElapsed += Time.deltaTime;
        if (mElapsed < mTime)
        {
            float percent = mElapsed / mTime;
            Apply(mReverse ? 1f - percent : percent);
        }
        else
        {
            TweenComplete();
        }
    }

    void TweenStart()
    {
        mStarted = true;
        if (mKind != Kind.Value && mKind != Kind.Stab)
        {
            // A newer tween of the same kind takes over the object from an older one.
            foreach (iTween other in GetComponents<iTween>())
            {
                if (other != this && other.mStarted && !other.mStopped && other.mKind == mKind)
                {
                    other.Dispose();
                }
            }
        }

        Transform t = transform;
        switch (mKind)
        {
            case Kind.Value:
                mValueType = mArgs["from"].GetType();
                mFrom = ValueToVector(mArgs["from"]);
                mTo = ValueToVector(mArgs["to"]);
                break;
            case Kind.Move:
            case Kind.MoveFrom:
                mFrom = mLocal ? t.localPosition : t.position;
                mTo = ReadVector("position", mFrom);
                if (mKind == Kind.MoveFrom)
                {
                    Vector3 swap = mFrom;
                    mFrom = mTo;
                    mTo = swap;
                }
                break;
            case Kind.Scale:
                mFrom = t.localScale;
                mTo = ReadVector("scale", mFrom);
                break;
            case Kind.Rotate:
                mFrom = mLocal ? t.localEulerAngles : t.eulerAngles;
                mTo = mFrom + ReadVector("amount", Vector3.zero) * 360f;
                break;
            case Kind.Shake:
                mFrom = mLocal ? t.localPosition : t.position;
                mTo = ReadVector("amount", Vector3.zero);
                break;
            case Kind.Stab:
                AudioSource source = GetComponent<AudioSource>();
                if (source == null)
                {
                    source = gameObject.AddComponent<AudioSource>();
                }
                AudioClip clip = (AudioClip)mArgs["audioclip"];
                source.clip = clip;
                source.volume = mArgs.Contains("volume") ? System.Convert.ToSingle(mArgs["volume"]) : 1f;
                source.pitch = mArgs.Contains("pitch") ? System.Convert.ToSingle(mArgs["pitch"]) : 1f;
                mTime = clip.length / source.pitch;
                source.PlayOneShot(clip);
                break;
        }
        Callback("onstart", null);
    }

    void TweenComplete()
    {
        Apply(mReverse ? 0f : 1f);
        if (mLoop == LoopType.none)
        {
            Dispose();
        }
        else
        {
            // Runs again after the delay: from the start (loop) or the other way (pingPong).
            mElapsed = 0f;
            mDelayLeft = mDelay;
            if (mLoop == LoopType.pingPong)
            {
                mReverse = !mReverse;
            }
        }
        Callback("oncomplete", null);
    }

    void Dispose()
    {
        mStopped = true;
        Destroy(this);
    }

    // Sets the tweened thing to where it is at percent (0 start .. 1 end) and sends "onupdate".
    void Apply(float percent)
    {
        Transform t = transform;
        Vector3 v = Vector3.LerpUnclamped(mFrom, mTo, Ease(mEase, percent));
        switch (mKind)
        {
            case Kind.Value:
                Callback("onupdate", VectorToValue(v));
                return;
            case Kind.Move:
            case Kind.MoveFrom:
                if (mLocal)
                {
                    t.localPosition = v;
                }
                else
                {
                    t.position = v;
                }
                break;
            case Kind.Scale:
                t.localScale = v;
                break;
            case Kind.Rotate:
                if (mLocal)
                {
                    t.localEulerAngles = v;
                }
                else
                {
                    t.eulerAngles = v;
                }
                break;
            case Kind.Shake:
                float left = 1f - percent;
                Vector3 shaken = mFrom + new Vector3(
                    Random.Range(-mTo.x, mTo.x) * left,
                    Random.Range(-mTo.y, mTo.y) * left,
                    Random.Range(-mTo.z, mTo.z) * left);
                if (mLocal)
                {
                    t.localPosition = shaken;
                }
                else
                {
                    t.position = shaken;
                }
                break;
        }
        Callback("onupdate", null);
    }

    // Sends the named callback to "<name>target" (default this object) with value, else with
    // "<name>params".
    void Callback(string name, object value)
    {
        string method = mArgs[name] as string;
        if (method == null)
        {
            return;
        }
        GameObject target = mArgs[name + "target"] as GameObject;
        if (target == null)
        {
            target = gameObject;
        }
        target.SendMessage(method, value ?? mArgs[name + "params"], SendMessageOptions.DontRequireReceiver);
    }

    // A vector argument with "x"/"y"/"z" overriding its parts; a Transform stands for its
    // position (or local scale for "scale").
    Vector3 ReadVector(string key, Vector3 start)
    {
        Vector3 v = start;
        object arg = mArgs[key];
        if (arg is Transform)
        {
            Transform at = (Transform)arg;
            v = key == "scale" ? at.localScale : (mLocal ? at.localPosition : at.position);
        }
        else if (arg is Vector3)
        {
            v = (Vector3)arg;
        }
        if (mArgs.Contains("x"))
        {
            v.x = System.Convert.ToSingle(mArgs["x"]);
        }
        if (mArgs.Contains("y"))
        {
            v.y = System.Convert.ToSingle(mArgs["y"]);
        }
        if (mArgs.Contains("z"))
        {
            v.z = System.Convert.ToSingle(mArgs["z"]);
        }
        return v;
    }

    static Vector3 ValueToVector(object value)
    {
        if (value is Vector2)
        {
            return (Vector2)value;
        }
        if (value is Vector3)
        {
            return (Vector3)value;
        }
        return new Vector3(System.Convert.ToSingle(value), 0f, 0f);
    }

    object VectorToValue(Vector3 v)
    {
        if (mValueType == typeof(Vector2))
        {
            return (Vector2)v;
        }
        if (mValueType == typeof(Vector3))
        {
            return v;
        }
        return v.x;
    }

    // Eased progress for p in 0..1 (0 at the start, 1 at the end; Back and Elastic overshoot).
    static float Ease(EaseType ease, float p)
    {
        float q = 1f - p;
        switch (ease)
        {
            case EaseType.easeInQuad:
                return p * p;
            case EaseType.easeOutQuad:
                return 1f - q * q;
            case EaseType.easeInOutQuad:
                return p < 0.5f ? 2f * p * p : 1f - 2f * q * q;
            case EaseType.easeInCubic:
                return p * p * p;
            case EaseType.easeOutCubic:
                return 1f - q * q * q;
            case EaseType.easeInOutCubic:
                return p < 0.5f ? 4f * p * p * p : 1f - 4f * q * q * q;
            case EaseType.easeOutExpo:
                return p >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * p);
            case EaseType.easeOutBack:
            {
                const float s = 1.70158f;
                float r = p - 1f;
                return r * r * ((s + 1f) * r + s) + 1f;
            }
            case EaseType.easeInOutBack:
            {
                const float s = 1.70158f * 1.525f;
                float r = p * 2f;
                if (r < 1f)
                {
                    return 0.5f * r * r * ((s + 1f) * r - s);
                }
                r -= 2f;
                return 0.5f * (r * r * ((s + 1f) * r + s) + 2f);
            }
            case EaseType.easeOutElastic:
            {
                const float period = 0.3f;
                if (p <= 0f || p >= 1f)
                {
                    return p <= 0f ? 0f : 1f;
                }
                return Mathf.Pow(2f, -10f * p) * Mathf.Sin((p - period / 4f) * (2f * Mathf.PI) / period) + 1f;
            }
            default:
                return p;
        }
    }
}
