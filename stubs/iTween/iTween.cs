// Stand-in for iTween (the tweening script): MoveTo, ScaleTo and ValueTo run as an iTween component on the
// target that advances each frame by Time.deltaTime and calls onupdate/oncomplete by name on their targets.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeOutExpo,
        easeOutSine,
        easeInBack,
        easeOutBack
    }

    private enum Kind
    {
        Move,
        Scale,
        Value
    }

    private Kind kind;
    private Hashtable args;
    private float time;
    private float delay;
    private EaseType easeType;
    private bool isLocal;
    private bool running;
    private bool done;
    private float elapsed;
    private Vector3 from;
    private Vector3 to;
    private float valueFrom;
    private float valueTo;
    private bool intValues;

    // Keys are kept as given, so the table can also carry other data (NotificationCenter posts one).
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Move);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Scale);
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Value);
    }

    private static void Launch(GameObject target, Hashtable args, Kind kind)
    {
        // iTween's keys are read without regard to case ("isLocal" and "islocal" alike).
        Hashtable clean = new Hashtable();
        foreach (DictionaryEntry entry in args)
        {
            clean[entry.Key.ToString().ToLowerInvariant()] = entry.Value;
        }
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = clean;
        tween.time = clean.Contains("time") ? Convert.ToSingle(clean["time"]) : 1f;
        tween.delay = clean.Contains("delay") ? Convert.ToSingle(clean["delay"]) : 0f;
        tween.easeType = clean.Contains("easetype") ? (EaseType)clean["easetype"] : EaseType.easeOutExpo;
        tween.isLocal = clean.Contains("islocal") && (bool)clean["islocal"];
    }

    void Update()
    {
        if (done)
        {
            return;
        }
        if (!running)
        {
            delay -= Time.deltaTime;
            if (delay > 0f)
            {
                return;
            }
            Begin();
        }
        elapsed += Time.deltaTime;
        float percent = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
        Apply(Ease(easeType, percent));
        if (percent >= 1f)
        {
            done = true;
            Send("oncomplete", args["oncompleteparams"]);
            Destroy(this);
        }
    }

    // Start values are taken when the delay is over; a tween of the same kind still running on the
    // object is stopped, as the newer one takes over.
    private void Begin()
    {
        running = true;
        foreach (iTween other in gameObject.GetComponents<iTween>())
        {
            if (other != this && other.running && !other.done && other.kind == kind)
            {
                other.done = true;
                Destroy(other);
            }
        }
        if (kind == Kind.Value)
        {
            intValues = args["from"] is int && args["to"] is int;
            valueFrom = Convert.ToSingle(args["from"]);
            valueTo = Convert.ToSingle(args["to"]);
            return;
        }
        Transform t = transform;
        from = kind == Kind.Scale ? t.localScale : (isLocal ? t.localPosition : t.position);
        to = from;
        string key = kind == Kind.Scale ? "scale" : "position";
        if (args.Contains(key))
        {
            to = (Vector3)args[key];
        }
        if (args.Contains("x")) to.x = Convert.ToSingle(args["x"]);
        if (args.Contains("y")) to.y = Convert.ToSingle(args["y"]);
        if (args.Contains("z")) to.z = Convert.ToSingle(args["z"]);
    }

    private void Apply(float e)
    {
        if (kind == Kind.Value)
        {
            float value = valueFrom + (valueTo - valueFrom) * e;
            Send("onupdate", intValues ? (object)(int)Math.Round(value) : value);
            return;
        }
        Vector3 v = new Vector3(from.x + (to.x - from.x) * e, from.y + (to.y - from.y) * e, from.z + (to.z - from.z) * e);
        if (kind == Kind.Scale)
        {
            transform.localScale = v;
        }
        else if (isLocal)
        {
            transform.localPosition = v;
        }
        else
        {
            transform.position = v;
        }
        Send("onupdate", args["onupdateparams"]);
    }

    private static float Ease(EaseType type, float t)
    {
        const float s = 1.70158f;
        switch (type)
        {
            case EaseType.easeOutExpo:
                return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
            case EaseType.easeOutSine:
                return (float)Math.Sin(t * Math.PI / 2);
            case EaseType.easeInBack:
                return t * t * ((s + 1) * t - s);
            case EaseType.easeOutBack:
                t -= 1f;
                return t * t * ((s + 1) * t + s) + 1f;
            default:
                return t;
        }
    }

    // Calls the method named by args[callback] on every script of args[callback + "target"] (this object
    // by default), with the value when the method takes one, the way Unity's SendMessage does.
    private void Send(string callback, object value)
    {
        string method = args[callback] as string;
        if (method == null)
        {
            return;
        }
        GameObject target = args[callback + "target"] as GameObject;
        if (target == null)
        {
            target = gameObject;
        }
        Engine.SendMessage(target, method, value);
    }
}
