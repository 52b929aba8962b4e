// Stand-in for iTween (Bob Berkebile, pixelplacement): tweens that run over frames from an iTween
// component added to the target, eased per EaseType, and call their onstart/onupdate/oncomplete
// callbacks by SendMessage, as iTween does.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour, IFrameWork
{
    public enum EaseType
    {
        easeInQuad,
        easeOutQuad,
        easeInOutQuad,
        easeInQuart,
        easeInOutQuart,
        easeInExpo,
        easeOutExpo,
        easeInOutCirc,
        linear,
        easeInBounce,
        easeOutBounce,
        easeInBack,
        easeOutBack,
    }

    enum LoopType
    {
        none,
        loop,
        pingPong,
    }

    /// <summary>True while the tween runs (after its delay, until it completes).</summary>
    public bool isRunning;

    Hashtable args;
    string type;
    EaseType easeType;
    LoopType loopType;
    float time;
    float delay;
    bool isLocal;
    bool tweenStarted;
    bool disposed;
    bool reverse;
    bool loop;
    float runningTime;
    float percentage;
    object[] from;
    object[] to;

    bool IFrameWork.Working
    {
        get { return !disposed && loopType == LoopType.none && (isRunning || !tweenStarted); }
    }

    // ---- the calls --------------------------------------------------------------------

    /// <summary>A Hashtable from alternating keys and values.</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable hashTable = new Hashtable(args.Length / 2);
        if (args.Length % 2 != 0)
        {
            Debug.LogError("Tween Error: Hash requires an even number of arguments!");
            return null;
        }
        for (int i = 0; i < args.Length - 1; i += 2)
        {
            hashTable.Add(args[i], args[i + 1]);
        }
        return hashTable;
    }

    /// <summary>Tweens a float, Vector2, Vector3 or Color from "from" to "to", sending each value to "onupdate".</summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        args = CleanArgs(args);
        if (!args.Contains("onupdate") || !args.Contains("from") || !args.Contains("to"))
        {
            Debug.LogError("iTween Error: ValueTo() requires an 'onupdate' callback function and a 'from' and 'to' property.");
            return;
        }
        object from = args["from"];
        if (!(from is float || from is Vector2 || from is Vector3 || from is Color))
        {
            Debug.LogError("iTween Error: ValueTo() only works with interpolating Vector3s, Vector2s, floats, ints and Colors!");
            return;
        }
        args["type"] = "value";
        if (!args.Contains("easetype"))
        {
            args.Add("easetype", EaseType.linear);
        }
        Launch(target, args);
    }

    /// <summary>Moves the target to "position" (or "x", "y", "z"), in world space unless "islocal".</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        args = CleanArgs(args);
        args["type"] = "move";
        Launch(target, args);
    }

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        MoveTo(target, Hash("position", position, "time", time));
    }

    /// <summary>Scales the target (its local scale) to "scale" (or "x", "y", "z").</summary>
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        args = CleanArgs(args);
        args["type"] = "scale";
        Launch(target, args);
    }

    /// <summary>Stops and removes every iTween on the target.</summary>
    public static void Stop(GameObject target)
    {
        foreach (iTween item in target.GetComponents<iTween>())
        {
            item.Dispose();
        }
    }

    /// <summary>As iTween: ints and doubles become floats, keys become lower case.</summary>
    static Hashtable CleanArgs(Hashtable args)
    {
        Hashtable clean = new Hashtable(args.Count);
        foreach (DictionaryEntry item in args)
        {
            object value = item.Value;
            if (value is int)
            {
                value = (float)(int)value;
            }
            else if (value is double)
            {
                value = (float)(double)value;
            }
            clean[item.Key.ToString().ToLower()] = value;
        }
        return clean;
    }

    static void Launch(GameObject target, Hashtable args)
    {
        if (target == null)
        {
            return;
        }
        iTween tween = target.AddComponent<iTween>();
        tween.Setup(args);
    }

    // ---- the tween --------------------------------------------------------------------

    void Setup(Hashtable tweenArgs)
    {
        args = tweenArgs;
        type = (string)args["type"];
        time = args.Contains("time") ? ToFloat(args["time"], 1f) : 1f;
        delay = args.Contains("delay") ? ToFloat(args["delay"], 0f) : 0f;
        isLocal = args.Contains("islocal") && args["islocal"] is bool && (bool)args["islocal"];
        easeType = ParseEnum(args["easetype"], EaseType.easeOutExpo);
        loopType = ParseEnum(args["looptype"], LoopType.none);
    }

    static float ToFloat(object value, float fallback)
    {
        return value is float ? (float)value : fallback;
    }

    static T ParseEnum<T>(object value, T fallback) where T : struct
    {
        if (value is T)
        {
            return (T)value;
        }
        T parsed;
        if (value is string && Enum.TryParse((string)value, true, out parsed))
        {
            return parsed;
        }
        if (value != null)
        {
            Debug.LogWarning("iTween: Unsupported " + typeof(T).Name + " supplied! Default will be used.");
        }
        return fallback;
    }

    void Update()
    {
        if (disposed || args == null)
        {
            return;
        }
        if (!tweenStarted)
        {
            if (delay > 0f)
            {
                delay -= Time.deltaTime;
                return;
            }
            tweenStarted = true;
            TweenStart();
        }
        if (!isRunning)
        {
            return;
        }
        if (!reverse ? percentage < 1f : percentage > 0f)
        {
            TweenUpdate();
        }
        else
        {
            TweenComplete();
        }
    }

    void TweenStart()
    {
        CallBack("onstart");
        if (!loop)
        {
            ConflictCheck();
            GenerateTargets();
        }
        isRunning = true;
    }

    /// <summary>A new move or scale tween replaces a running one of the same kind on the object, as in iTween.</summary>
    void ConflictCheck()
    {
        if (type == "value")
        {
            return;
        }
        foreach (iTween item in GetComponents<iTween>())
        {
            if (item != this && !item.disposed && item.isRunning && item.type == type)
            {
                item.Dispose();
            }
        }
    }

    void GenerateTargets()
    {
        Transform t = transform;
        if (type == "value")
        {
            object start = args["from"];
            from = new[] { start };
            to = new[] { ConvertLike(args["to"], start) };
        }
        else if (type == "move")
        {
            Vector3 start = isLocal ? t.localPosition : t.position;
            from = new object[] { start };
            to = new object[] { TargetVector(start, "position", true) };
        }
        else
        {
            Vector3 start = t.localScale;
            from = new object[] { start };
            to = new object[] { TargetVector(start, "scale", false) };
        }
        if (args.Contains("speed"))
        {
            float speed = ToFloat(args["speed"], 0f);
            if (speed > 0f)
            {
                time = Distance(from[0], to[0]) / speed;
            }
        }
    }

    Vector3 TargetVector(Vector3 start, string key, bool worldPosition)
    {
        Vector3 end = start;
        if (args.Contains(key))
        {
            object value = args[key];
            if (value is Transform)
            {
                Transform other = (Transform)value;
                end = worldPosition ? other.position : other.localScale;
            }
            else if (value is Vector3)
            {
                end = (Vector3)value;
            }
            else if (value is Vector2)
            {
                end = (Vector2)value;
            }
            return end;
        }
        if (args.Contains("x"))
        {
            end.x = ToFloat(args["x"], end.x);
        }
        if (args.Contains("y"))
        {
            end.y = ToFloat(args["y"], end.y);
        }
        if (args.Contains("z"))
        {
            end.z = ToFloat(args["z"], end.z);
        }
        return end;
    }

    /// <summary>"to" as the type of "from" (iTween casts it; a Vector2 and a Vector3 convert into each other).</summary>
    static object ConvertLike(object value, object like)
    {
        if (like is float)
        {
            return value is float ? value : (object)0f;
        }
        if (like is Vector2)
        {
            return value is Vector3 ? (object)(Vector2)(Vector3)value : (value is Vector2 ? value : Vector2.zero);
        }
        if (like is Vector3)
        {
            return value is Vector2 ? (object)(Vector3)(Vector2)value : (value is Vector3 ? value : Vector3.zero);
        }
        return value is Color ? value : Color.white;
    }

    static float Distance(object a, object b)
    {
        if (a is float)
        {
            return Math.Abs((float)a - (float)b);
        }
        if (a is Vector2)
        {
            return Vector3.Distance((Vector2)a, (Vector2)b);
        }
        if (a is Vector3)
        {
            return Vector3.Distance((Vector3)a, (Vector3)b);
        }
        Color ca = (Color)a;
        Color cb = (Color)b;
        return new Vector3(ca.r - cb.r, ca.g - cb.g, ca.b - cb.b).magnitude;
    }

    void TweenUpdate()
    {
        Apply();
        CallBack("onupdate");
        runningTime += Time.deltaTime;
        float fraction = time > 0f ? runningTime / time : 1f;
        percentage = reverse ? 1f - fraction : fraction;
    }

    void TweenComplete()
    {
        isRunning = false;
        percentage = percentage > 0.5f ? 1f : 0f;
        Apply();
        if (type == "value")
        {
            CallBack("onupdate");
        }
        if (loopType == LoopType.none)
        {
            Dispose();
        }
        else
        {
            TweenLoop();
        }
        CallBack("oncomplete");
    }

    void TweenLoop()
    {
        if (loopType == LoopType.loop)
        {
            percentage = 0f;
            runningTime = 0f;
            Apply();
        }
        else
        {
            reverse = !reverse;
            runningTime = 0f;
        }
        loop = true;
        tweenStarted = false;
        delay = args.Contains("delay") ? ToFloat(args["delay"], 0f) : 0f;
    }

    /// <summary>Sets the eased value for the current percentage; at the ends it is exactly from or to.</summary>
    void Apply()
    {
        object value = Interpolate(from[0], to[0], percentage);
        if (type == "value")
        {
            args["onupdateparams"] = value;
        }
        else if (type == "move")
        {
            if (isLocal)
            {
                transform.localPosition = (Vector3)value;
            }
            else
            {
                transform.position = (Vector3)value;
            }
        }
        else
        {
            transform.localScale = (Vector3)value;
        }
    }

    object Interpolate(object a, object b, float t)
    {
        if (t >= 1f)
        {
            return b;
        }
        if (a is float)
        {
            return Ease((float)a, (float)b, t);
        }
        if (a is Vector2)
        {
            Vector2 va = (Vector2)a;
            Vector2 vb = (Vector2)b;
            return new Vector2(Ease(va.x, vb.x, t), Ease(va.y, vb.y, t));
        }
        if (a is Vector3)
        {
            Vector3 va = (Vector3)a;
            Vector3 vb = (Vector3)b;
            return new Vector3(Ease(va.x, vb.x, t), Ease(va.y, vb.y, t), Ease(va.z, vb.z, t));
        }
        Color ca = (Color)a;
        Color cb = (Color)b;
        return new Color(Ease(ca.r, cb.r, t), Ease(ca.g, cb.g, t), Ease(ca.b, cb.b, t), Ease(ca.a, cb.a, t));
    }

    /// <summary>Sends a callback ("onstart", "onupdate", "oncomplete") to its target with its params, as iTween does.</summary>
    void CallBack(string callbackType)
    {
        if (!args.Contains(callbackType))
        {
            return;
        }
        string method = args[callbackType] as string;
        if (method == null)
        {
            Debug.LogError("iTween Error: Callback method references must be passed as a String!");
            Dispose();
            return;
        }
        GameObject target = args[callbackType + "target"] as GameObject;
        if (target == null)
        {
            target = gameObject;
        }
        target.SendMessage(method, args[callbackType + "params"], SendMessageOptions.DontRequireReceiver);
    }

    void Dispose()
    {
        if (disposed)
        {
            return;
        }
        disposed = true;
        isRunning = false;
        Destroy(this);
    }

    // ---- easing (Robert Penner's equations, as iTween has them) ---------------------------

    float Ease(float start, float end, float value)
    {
        float s = 1.70158f;
        switch (easeType)
        {
            case EaseType.easeInQuad:
                end -= start;
                return end * value * value + start;
            case EaseType.easeOutQuad:
                end -= start;
                return -end * value * (value - 2) + start;
            case EaseType.easeInOutQuad:
                value /= 0.5f;
                end -= start;
                if (value < 1)
                {
                    return end / 2 * value * value + start;
                }
                value--;
                return -end / 2 * (value * (value - 2) - 1) + start;
            case EaseType.easeInQuart:
                end -= start;
                return end * value * value * value * value + start;
            case EaseType.easeInOutQuart:
                value /= 0.5f;
                end -= start;
                if (value < 1)
                {
                    return end / 2 * value * value * value * value + start;
                }
                value -= 2;
                return -end / 2 * (value * value * value * value - 2) + start;
            case EaseType.easeInExpo:
                end -= start;
                return end * Mathf.Pow(2, 10 * (value - 1)) + start;
            case EaseType.easeOutExpo:
                end -= start;
                return end * (-Mathf.Pow(2, -10 * value) + 1) + start;
            case EaseType.easeInOutCirc:
                value /= 0.5f;
                end -= start;
                if (value < 1)
                {
                    return -end / 2 * (Mathf.Sqrt(1 - value * value) - 1) + start;
                }
                value -= 2;
                return end / 2 * (Mathf.Sqrt(1 - value * value) + 1) + start;
            case EaseType.easeInBounce:
                end -= start;
                return end - BounceOut(0, end, 1f - value) + start;
            case EaseType.easeOutBounce:
                return BounceOut(start, end, value);
            case EaseType.easeInBack:
                end -= start;
                return end * value * value * ((s + 1) * value - s) + start;
            case EaseType.easeOutBack:
                end -= start;
                value = value - 1;
                return end * (value * value * ((s + 1) * value + s) + 1) + start;
            default:
                return Mathf.Lerp(start, end, value);
        }
    }

    static float BounceOut(float start, float end, float value)
    {
        end -= start;
        if (value < 1 / 2.75f)
        {
            return end * (7.5625f * value * value) + start;
        }
        if (value < 2 / 2.75f)
        {
            value -= 1.5f / 2.75f;
            return end * (7.5625f * value * value + 0.75f) + start;
        }
        if (value < 2.5 / 2.75)
        {
            value -= 2.25f / 2.75f;
            return end * (7.5625f * value * value + 0.9375f) + start;
        }
        value -= 2.625f / 2.75f;
        return end * (7.5625f * value * value + 0.984375f) + start;
    }
}
