// Replacement for the iTween asset: each tween is a component on its target that moves a value over the
// frames (delay, time, easing curve), sends its callbacks by method name and removes itself when done.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic,
        easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint,
        easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
        easeInCirc, easeOutCirc, easeInOutCirc, linear, spring, easeInBounce, easeOutBounce, easeInOutBounce,
        easeInBack, easeOutBack, easeInOutBack, easeInElastic, easeOutElastic, easeInOutElastic, punch
    }

    enum Kind { Value, Move, Scale, Callback }

    Kind kind;
    Hashtable args;
    object from, to;
    float delay, time, elapsed;
    EaseType ease;
    bool running;

    /// <summary>The arguments as name, value pairs; the names are case-insensitive.</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i].ToString()] = args[i + 1];
        return h;
    }

    /// <summary>Tweens "from" to "to" (float, int, Vector2, Vector3 or Color), passing each value to "onupdate".</summary>
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Value); }

    /// <summary>Moves to "position" or to "x"/"y"/"z", in local space with "islocal".</summary>
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }

    /// <summary>Scales to "scale" or to "x"/"y"/"z".</summary>
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale); }

    /// <summary>Jumps to "scale" (or "x"/"y"/"z") at once and tweens back to the current scale.</summary>
    public static void ScaleFrom(GameObject target, Hashtable args)
    {
        Hashtable back = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
        Vector3 current = target.transform.localScale;
        target.transform.localScale = Target(current, args, "scale");
        back.Remove("x"); back.Remove("y"); back.Remove("z");
        back["scale"] = current;
        Launch(target, back, Kind.Scale);
    }

    /// <summary>Animates nothing: sends "oncomplete" after "delay" plus "time" (0 by default).</summary>
    public static void CallBackLater(GameObject target, Hashtable args) { Launch(target, args, Kind.Callback); }

    static void Launch(GameObject target, Hashtable args, Kind kind)
    {
        iTween t = target.AddComponent<iTween>();
        t.kind = kind;
        t.args = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
        t.delay = Number(args["delay"], 0f);
        t.time = Number(args["time"], kind == Kind.Callback ? 0f : 1f);
        object e = args["easetype"];
        t.ease = e is EaseType ? (EaseType)e : e is string ? (EaseType)Enum.Parse(typeof(EaseType), (string)e, true) : EaseType.easeOutExpo;
    }

    static float Number(object v, float orElse) { return v == null ? orElse : Convert.ToSingle(v); }

    static Vector3 Target(Vector3 current, Hashtable args, string key)
    {
        Vector3 v = args[key] is Vector3 ? (Vector3)args[key] : current;
        v.x = Number(args["x"], v.x);
        v.y = Number(args["y"], v.y);
        v.z = Number(args["z"], v.z);
        return v;
    }

    bool IsLocal { get { return args["islocal"] is bool && (bool)args["islocal"]; } }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay) return;
        if (!running)
        {
            // The starting value is read when the delay is over, as the object stands then.
            running = true;
            if (kind == Kind.Value) { from = args["from"]; to = args["to"]; }
            else if (kind == Kind.Move)
            {
                from = IsLocal ? transform.localPosition : transform.position;
                to = Target((Vector3)from, args, "position");
            }
            else if (kind == Kind.Scale) { from = transform.localScale; to = Target((Vector3)from, args, "scale"); }
            Send("onstart", args["onstartparams"]);
        }
        float p = time > 0 ? Mathf.Clamp01((elapsed - delay) / time) : 1f;
        object v = kind == Kind.Callback ? null : Mix(from, to, p >= 1f ? 1f : Ease(ease, p));
        if (kind == Kind.Move && IsLocal) transform.localPosition = (Vector3)v;
        else if (kind == Kind.Move) transform.position = (Vector3)v;
        else if (kind == Kind.Scale) transform.localScale = (Vector3)v;
        Send("onupdate", kind == Kind.Value ? v : args["onupdateparams"]);
        if (p < 1f) return;
        Send("oncomplete", args["oncompleteparams"]);
        Destroy(this);
    }

    void Send(string key, object arg)
    {
        string method = args[key] as string;
        if (method == null) return;
        GameObject target = args[key + "target"] as GameObject;
        (target ?? gameObject).SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>The value at eased progress e, of the type of "from"; e may leave 0..1 for the overshooting curves.</summary>
    static object Mix(object a, object b, float e)
    {
        if (a is Vector3) return e == 1f ? b : (Vector3)a + ((Vector3)b - (Vector3)a) * e;
        if (a is Vector2) return e == 1f ? b : (Vector2)a + ((Vector2)b - (Vector2)a) * e;
        if (a is Color)
        {
            Color c = (Color)a, d = (Color)b;
            return e == 1f ? d : new Color(c.r + (d.r - c.r) * e, c.g + (d.g - c.g) * e, c.b + (d.b - c.b) * e, c.a + (d.a - c.a) * e);
        }
        double f = Convert.ToDouble(a), g = Convert.ToDouble(b);
        double v = e == 1f ? g : f + (g - f) * e;
        return a is int ? (object)(int)Math.Round(v) : (float)v;
    }

    /// <summary>The easing curve at progress p in 0..1: an "in" curve per family, mirrored for "out" and joined for "inout".</summary>
    static float Ease(EaseType type, float p)
    {
        string name = type.ToString();
        if (type == EaseType.linear) return p;
        if (type == EaseType.spring) name = "easeOutElastic";
        if (type == EaseType.punch) name = "easeOutBack";
        string family = name.Substring(name.StartsWith("easeInOut") ? 9 : name.StartsWith("easeOut") ? 7 : 6);
        if (name.StartsWith("easeInOut")) return p < 0.5f ? In(family, 2 * p) / 2 : 1 - In(family, 2 - 2 * p) / 2;
        if (name.StartsWith("easeOut")) return 1 - In(family, 1 - p);
        return In(family, p);
    }

    static float In(string family, float p)
    {
        switch (family)
        {
            case "Quad": return p * p;
            case "Cubic": return p * p * p;
            case "Quart": return p * p * p * p;
            case "Quint": return p * p * p * p * p;
            case "Sine": return 1 - Mathf.Cos(p * Mathf.PI / 2);
            case "Expo": return p <= 0 ? 0 : Mathf.Pow(2, 10 * (p - 1));
            case "Circ": return 1 - Mathf.Sqrt(1 - p * p);
            case "Back": return p * p * (2.70158f * p - 1.70158f);
            case "Elastic":
                // Period 0.3 of the progress; a quarter period shifts the sine so that it starts at 0.
                return p <= 0 || p >= 1 ? p : -Mathf.Pow(2, 10 * (p - 1)) * Mathf.Sin((p - 1.075f) * 2 * Mathf.PI / 0.3f);
            case "Bounce": return 1 - OutBounce(1 - p);
        }
        return p;
    }

    static float OutBounce(float p)
    {
        // Four falling arcs of shrinking height, each a parabola meeting 1.
        if (p < 1 / 2.75f) return 7.5625f * p * p;
        if (p < 2 / 2.75f) { p -= 1.5f / 2.75f; return 7.5625f * p * p + 0.75f; }
        if (p < 2.5f / 2.75f) { p -= 2.25f / 2.75f; return 7.5625f * p * p + 0.9375f; }
        p -= 2.625f / 2.75f;
        return 7.5625f * p * p + 0.984375f;
    }
}
