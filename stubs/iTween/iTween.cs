// Stand-in for iTween: each tween is an iTween component on the tweened GameObject that advances in its Update,
// runs linearly whatever the ease type, sends its callbacks by SendMessage and destroys itself when done.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Only the calls shown here exist: MoveTo, ScaleTo, RotateAdd, ValueTo, ShakePosition,
/// PunchRotation, path placement, and stop, pause and resume. iTween's other tweens, such as
/// RotateTo, MoveBy, ColorTo or LookTo, are absent.
/// </summary>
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
        easeInQuart,
        easeOutQuart,
        easeInOutQuart,
        easeInQuint,
        easeOutQuint,
        easeInOutQuint,
        easeInSine,
        easeOutSine,
        easeInOutSine,
        easeInExpo,
        easeOutExpo,
        easeInOutExpo,
        easeInCirc,
        easeOutCirc,
        easeInOutCirc,
        linear,
        spring,
        easeInBounce,
        easeOutBounce,
        easeInOutBounce,
        easeInBack,
        easeOutBack,
        easeInOutBack,
        easeInElastic,
        easeOutElastic,
        easeInOutElastic,
        punch
    }

    enum Kind { Move, Scale, RotateAdd, Value, Shake, PunchRotation }

    // Frame times add up in floats; a tween within this of its end is at its end.
    const double Tolerance = 1e-5;

    Kind _kind;
    Hashtable _args;
    float _time = 1f;
    float _delay;
    bool _ignoreTimeScale;
    bool _isLocal;
    string _name;

    double _elapsed;    // seconds since the tween began (less the delay once started)
    bool _started;
    bool _paused;
    bool _stopped;

    // Start and end values; which are used depends on the kind.
    Vector3 _startVector;
    Vector3 _endVector;
    Quaternion _startRotation;
    float _from;
    float _to;

    // ---- public API ----

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(args.Length / 2);
        if (args.Length % 2 != 0)
        {
            Debug.LogError("Tween Error: Hash requires an even number of arguments!");
            return null;
        }
        for (int i = 0; i < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Move, args);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Scale, args);
    }

    public static void RotateAdd(GameObject target, Hashtable args)
    {
        Launch(target, Kind.RotateAdd, args);
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Value, args);
    }

    public static void ShakePosition(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Shake, args);
    }

    public static void PunchRotation(GameObject target, Vector3 amount, float time)
    {
        Launch(target, Kind.PunchRotation, Hash("amount", amount, "time", time));
    }

    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween._stopped = true;
            Destroy(tween);
        }
    }

    public static void StopByName(GameObject target, string name)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            if (tween._name == name)
            {
                tween._stopped = true;
                Destroy(tween);
            }
        }
    }

    public static void Pause(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
            tween._paused = true;
    }

    public static void Resume(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween._paused = false;
        }
    }

    public static void PutOnPath(GameObject target, Vector3[] path, float percent)
    {
        target.transform.position = PointOnPath(path, percent);
    }

    // A Catmull-Rom curve through every point, ends extended by mirroring; percent 0..1 is spread
    // evenly over the segments.
    public static Vector3 PointOnPath(Vector3[] path, float percent)
    {
        if (path.Length == 1)
            return path[0];
        Vector3[] points = new Vector3[path.Length + 2];
        Array.Copy(path, 0, points, 1, path.Length);
        points[0] = path[0] + (path[0] - path[1]);
        points[points.Length - 1] = path[path.Length - 1] + (path[path.Length - 1] - path[path.Length - 2]);

        int sections = points.Length - 3;
        float t = Mathf.Clamp01(percent) * sections;
        int current = Mathf.Min(Mathf.FloorToInt(t), sections - 1);
        float u = t - current;
        Vector3 a = points[current];
        Vector3 b = points[current + 1];
        Vector3 c = points[current + 2];
        Vector3 d = points[current + 3];
        if (u <= 0f)
            return b;
        if (u >= 1f)
            return c;
        return 0.5f * ((-a + 3f * b - 3f * c + d) * (u * u * u)
            + (2f * a - 5f * b + 4f * c - d) * (u * u)
            + (-a + c) * u
            + 2f * b);
    }

    // ---- the running tween ----

    static void Launch(GameObject target, Kind kind, Hashtable args)
    {
        // Keys are case-insensitive ("isLocal" works as "islocal").
        Hashtable clean = new Hashtable();
        foreach (DictionaryEntry entry in args)
            clean[entry.Key.ToString().ToLowerInvariant()] = entry.Value;

        iTween tween = target.AddComponent<iTween>();
        tween._kind = kind;
        tween._args = clean;
        if (clean.Contains("time"))
            tween._time = Convert.ToSingle(clean["time"]);
        if (clean.Contains("delay"))
            tween._delay = Convert.ToSingle(clean["delay"]);
        if (clean.Contains("ignoretimescale"))
            tween._ignoreTimeScale = Convert.ToBoolean(clean["ignoretimescale"]);
        if (clean.Contains("islocal"))
            tween._isLocal = Convert.ToBoolean(clean["islocal"]);
        // Other keys that iTween reads are ignored here, including speed, looptype, path,
        // orienttopath, space and the onstartparams, onupdateparams and oncompleteparams
        // arguments. Each tween therefore runs once, over time seconds, in a straight line.
        tween._name = clean["name"] as string;
        // "easetype" is accepted and every ease runs linearly.
    }

    void Update()
    {
        if (_stopped || _paused || _args == null)
            return;

        _elapsed += _ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!_started)
        {
            if (_elapsed < _delay - Tolerance)
                return;
            _elapsed -= _delay;
            _started = true;
            // onstart runs first, so it may place the object before the start values are read.
            CallBack("onstart", null);
            if (_stopped)
                return;
            StopConflicting();
            ReadStartValues();
        }

        float fraction = _elapsed >= _time - Tolerance ? 1f : Mathf.Clamp01((float)(_elapsed / _time));
        object value = Apply(fraction);
        CallBack("onupdate", value);
        if (fraction >= 1f && !_stopped)
        {
            _stopped = true;
            CallBack("oncomplete", null);
            Destroy(this);
        }
    }

    // A newly started move, scale, rotate, shake or punch replaces one of the same kind running on the object.
    void StopConflicting()
    {
        if (_kind == Kind.Value)
            return;
        foreach (iTween other in GetComponents<iTween>())
        {
            if (other != this && other._kind == _kind && other._started && !other._stopped)
            {
                other._stopped = true;
                Destroy(other);
            }
        }
    }

    void ReadStartValues()
    {
        Transform t = transform;
        switch (_kind)
        {
            case Kind.Move:
                _startVector = _isLocal ? t.localPosition : t.position;
                _endVector = TargetVector(_startVector, "position");
                break;
            case Kind.Scale:
                _startVector = t.localScale;
                _endVector = TargetVector(_startVector, "scale");
                break;
            case Kind.RotateAdd:
                _startRotation = t.localRotation;
                _endVector = TargetVector(Vector3.zero, "amount");
                break;
            case Kind.Shake:
                _startVector = _isLocal ? t.localPosition : t.position;
                _endVector = TargetVector(Vector3.zero, "amount");
                break;
            case Kind.PunchRotation:
                _startRotation = t.rotation;
                _endVector = TargetVector(Vector3.zero, "amount");
                break;
            case Kind.Value:
                _from = Convert.ToSingle(_args["from"]);
                // ValueTo here tweens numbers only. Real iTween also tweens Vector2, Vector3,
                // Color and Rect values, but a Vector3 passed as from or to here fails in
                // Convert.ToSingle.
                _to = Convert.ToSingle(_args["to"]);
                break;
        }
    }

    // The vector under key, or the start with any x/y/z given replaced.
    Vector3 TargetVector(Vector3 start, string key)
    {
        if (_args.Contains(key))
            return (Vector3)_args[key];
        Vector3 result = start;
        if (_args.Contains("x"))
            result.x = Convert.ToSingle(_args["x"]);
        if (_args.Contains("y"))
            result.y = Convert.ToSingle(_args["y"]);
        if (_args.Contains("z"))
            result.z = Convert.ToSingle(_args["z"]);
        return result;
    }

    // Sets the state at the fraction (1 = exactly the end) and returns the ValueTo value, if any.
    object Apply(float f)
    {
        Transform t = transform;
        switch (_kind)
        {
            case Kind.Move:
                if (_isLocal)
                    t.localPosition = Lerp(_startVector, _endVector, f);
                else
                    t.position = Lerp(_startVector, _endVector, f);
                return null;
            case Kind.Scale:
                t.localScale = Lerp(_startVector, _endVector, f);
                return null;
            case Kind.RotateAdd:
            {
                t.localRotation = _startRotation * Quaternion.Euler(_endVector * f);
                return null;
            }
            case Kind.Shake:
            {
                Vector3 position = _startVector;
                if (f < 1f)
                {
                    // The shake keeps its full amount until the end and then snaps back to the
                    // start. iTween's shake shrinks as the tween runs.
                    position.x += UnityEngine.Random.Range(-_endVector.x, _endVector.x);
                    position.y += UnityEngine.Random.Range(-_endVector.y, _endVector.y);
                    position.z += UnityEngine.Random.Range(-_endVector.z, _endVector.z);
                }
                if (_isLocal)
                    t.localPosition = position;
                else
                    t.position = position;
                return null;
            }
            case Kind.PunchRotation:
            {
                // A kick that swings back and forth, dying away to the start rotation.
                float swing = f >= 1f ? 0f : Mathf.Sin(f * Mathf.PI * 4f) * (1f - f);
                t.rotation = _startRotation * Quaternion.Euler(_endVector * swing);
                return null;
            }
            default:
                return ValueAt(f);
        }
    }

    object ValueAt(float f)
    {
        return f >= 1f ? _to : _from + (_to - _from) * f;
    }

    static Vector3 Lerp(Vector3 a, Vector3 b, float f)
    {
        return f >= 1f ? b : Vector3.Lerp(a, b, f);
    }

    // Sends the named callback to its target (default: the tweened object) with the value.
    void CallBack(string key, object value)
    {
        if (!_args.Contains(key))
            return;
        string method = _args[key] as string;
        if (string.IsNullOrEmpty(method))
            return;
        GameObject target = gameObject;
        if (_args.Contains(key + "target"))
        {
            target = _args[key + "target"] as GameObject;
            if (target == null)
                return;
        }
        // The value sent is null for onstart and oncomplete and for every kind but ValueTo. iTween
        // would instead pass the matching params argument, which this stub never reads.
        target.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
    }
}
