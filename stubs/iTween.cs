// Small working replacement for the iTween tweening plug-in: MoveTo, MoveBy, ScaleTo and ShakePosition
// really move or scale their object over game time, then send oncomplete(oncompleteparams) to
// oncompletetarget (the tweened object when unset). Own code written from the scripts' calls.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInBack, easeOutExpo }

    enum Kind { Move, Scale, Shake }

    Kind kind;
    bool isLocal;
    Vector3 from, to, shakeAmount;
    float duration, startTime;
    EaseType ease = EaseType.easeOutExpo;
    string onComplete;
    GameObject onCompleteTarget;
    object onCompleteParams;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        // An odd trailing argument is dropped here without notice, unlike iTween, whose Hash logs
        // an error and returns null when the argument count is odd.
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        MoveTo(target, Hash("position", position, "time", time));
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = Launch(target, Kind.Move, args);
        tween.from = tween.isLocal ? target.transform.localPosition : target.transform.position;
        tween.to = Axes(args, "position", tween.from);
    }

    public static void MoveBy(GameObject target, Hashtable args)
    {
        iTween tween = Launch(target, Kind.Move, args);
        tween.isLocal = false;
        tween.from = target.transform.position;
        tween.to = tween.from + target.transform.TransformDirection(Axes(args, "amount", Vector3.zero));
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        iTween tween = Launch(target, Kind.Scale, args);
        tween.from = target.transform.localScale;
        tween.to = Axes(args, "scale", tween.from);
    }

    public static void ShakePosition(GameObject target, Hashtable args)
    {
        iTween tween = Launch(target, Kind.Shake, args);
        tween.from = tween.isLocal ? target.transform.localPosition : target.transform.position;
        tween.shakeAmount = Axes(args, "amount", Vector3.zero);
    }

    static iTween Launch(GameObject target, Kind kind, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
        if (args.ContainsKey("easetype")) tween.ease = (EaseType)args["easetype"];
        tween.onComplete = args["oncomplete"] as string;
        tween.onCompleteTarget = args["oncompletetarget"] as GameObject;
        tween.onCompleteParams = args["oncompleteparams"];
        tween.startTime = Time.time;
        return tween;
    }

    /// <summary>The vector under key, with x and y keys overriding single axes of it.</summary>
    static Vector3 Axes(Hashtable args, string key, Vector3 start)
    {
        Vector3 v = args.ContainsKey(key) ? (Vector3)args[key] : start;
        if (args.ContainsKey("x")) v.x = Convert.ToSingle(args["x"]);
        if (args.ContainsKey("y")) v.y = Convert.ToSingle(args["y"]);
        return v;
    }

    float Eased(float t)
    {
        switch (ease)
        {
            case EaseType.linear: return t;
            case EaseType.easeInBack: return t * t * (2.70158f * t - 1.70158f);
            default: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
        }
    }

    void Update()
    {
        float t = duration <= 0f ? 1f : Mathf.Clamp01((Time.time - startTime) / duration);
        Vector3 v;
        switch (kind)
        {
            case Kind.Scale:
                transform.localScale = from + (to - from) * Eased(t);
                break;
            case Kind.Move:
                v = from + (to - from) * Eased(t);
                if (isLocal) transform.localPosition = v; else transform.position = v;
                break;
            case Kind.Shake:
                float fade = 1f - t;
                v = t >= 1f ? from : from + new Vector3(UnityEngine.Random.Range(-1f, 1f) * shakeAmount.x,
                    UnityEngine.Random.Range(-1f, 1f) * shakeAmount.y, UnityEngine.Random.Range(-1f, 1f) * shakeAmount.z) * fade;
                if (isLocal) transform.localPosition = v; else transform.position = v;
                break;
        }
        if (t < 1f) return;
        Destroy(this);
        enabled = false;
        if (!string.IsNullOrEmpty(onComplete))
            (onCompleteTarget != null ? onCompleteTarget : gameObject).SendMessage(onComplete, onCompleteParams, SendMessageOptions.DontRequireReceiver);
    }
}
