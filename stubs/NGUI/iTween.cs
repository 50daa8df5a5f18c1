// Stand-in of iTween: a component that moves, scales or rotates its object over "time" (after "delay"), eased, then calls
// "oncomplete" (with "oncompleteparams") on "oncompletetarget" (default: the object) by SendMessage; "onupdate" likewise each frame.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeOutExpo, easeInOutExpo, easeInOutSine, easeInOutCirc, linear, spring }

    enum Kind { Move, Scale, Rotate }

    Kind mKind;
    Hashtable mArgs;
    bool mRunning, mStopped, mLocal;
    float mTime, mDelay, mElapsed;
    EaseType mEase;
    Vector3 mFrom, mTo;
    Vector3[] mPath;

    /// <summary>Builds the argument table from name, value pairs; names are case-insensitive.</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i].ToString().ToLowerInvariant()] = args[i + 1];
        return h;
    }

    /// <summary>Moves to "position" (or along "path", a Vector3[] or Transform[]), in world space unless "islocal".</summary>
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }

    /// <summary>Changes the local scale to "scale" (or the given "x", "y", "z").</summary>
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale); }

    /// <summary>Turns to the Euler angles "rotation", each axis the short way round.</summary>
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate); }

    /// <summary>Stops every tween on the object where it is; no callback is made.</summary>
    public static void Stop(GameObject target)
    {
        if (target == null) return;
        foreach (iTween t in target.GetComponents<iTween>()) t.Kill();
    }

    static void Launch(GameObject target, Hashtable args, Kind kind)
    {
        // A new tween replaces one of the same kind that is running on the object.
        foreach (iTween t in target.GetComponents<iTween>())
            if (t.mKind == kind) t.Kill();
        iTween it = target.AddComponent<iTween>();
        it.mKind = kind;
        it.mArgs = args;
        it.mTime = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
        it.mDelay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0f;
        it.mLocal = args["islocal"] is bool && (bool)args["islocal"];
        it.mEase = args["easetype"] is EaseType ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
    }

    void Kill()
    {
        if (mStopped) return;
        mStopped = true;
        Destroy(this);
    }

    void Update()
    {
        if (mStopped || mArgs == null) return;
        if (!mRunning)
        {
            mDelay -= Time.deltaTime;
            if (mDelay > 0f) return;
            mRunning = true;
            Setup();
        }
        mElapsed += Time.deltaTime;
        float t = mTime > 0f ? Mathf.Clamp01(mElapsed / mTime) : 1f;
        Apply(Ease(t));
        Call("onupdate");
        if (t >= 1f)
        {
            Kill();
            Call("oncomplete");
        }
    }

    /// <summary>Takes the start value now and works out the end value.</summary>
    void Setup()
    {
        mFrom = Current();
        mTo = mFrom;
        object end = mArgs[mKind == Kind.Move ? "position" : mKind == Kind.Scale ? "scale" : "rotation"];
        if (end is Vector3) mTo = (Vector3)end;
        else if (end is Transform)
        {
            Transform e = (Transform)end;
            mTo = mKind == Kind.Move ? (mLocal ? e.localPosition : e.position)
                : mKind == Kind.Scale ? e.localScale : (mLocal ? e.localEulerAngles : e.eulerAngles);
        }
        if (mArgs.Contains("x")) mTo.x = Convert.ToSingle(mArgs["x"]);
        if (mArgs.Contains("y")) mTo.y = Convert.ToSingle(mArgs["y"]);
        if (mArgs.Contains("z")) mTo.z = Convert.ToSingle(mArgs["z"]);
        if (mKind == Kind.Rotate)
            for (int i = 0; i < 3; i++) mTo[i] = mFrom[i] + ((mTo[i] - mFrom[i]) % 360f + 540f) % 360f - 180f;

        object path = mKind == Kind.Move ? mArgs["path"] : null;
        Vector3[] points = path as Vector3[];
        Transform[] marks = path as Transform[];
        if (marks != null)
        {
            points = new Vector3[marks.Length];
            for (int i = 0; i < marks.Length; i++) points[i] = mLocal ? marks[i].localPosition : marks[i].position;
        }
        if (points != null && points.Length > 0)
        {
            mPath = new Vector3[points.Length + 1];
            mPath[0] = mFrom;
            points.CopyTo(mPath, 1);
        }
    }

    Vector3 Current()
    {
        Transform t = transform;
        if (mKind == Kind.Scale) return t.localScale;
        if (mKind == Kind.Rotate) return mLocal ? t.localEulerAngles : t.eulerAngles;
        return mLocal ? t.localPosition : t.position;
    }

    void Apply(float e)
    {
        Transform t = transform;
        Vector3 v = mPath != null ? PathPoint(Mathf.Clamp01(e)) : mFrom + (mTo - mFrom) * e;
        if (mKind == Kind.Scale) t.localScale = v;
        else if (mKind == Kind.Rotate)
        {
            if (mLocal) t.localRotation = Quaternion.Euler(v);
            else t.rotation = Quaternion.Euler(v);
        }
        else if (mLocal) t.localPosition = v;
        else t.position = v;
    }

    /// <summary>The point at fraction u of the path's length, straight from point to point.</summary>
    Vector3 PathPoint(float u)
    {
        float total = 0f;
        for (int i = 1; i < mPath.Length; i++) total += (mPath[i] - mPath[i - 1]).magnitude;
        float left = u * total;
        for (int i = 1; i < mPath.Length; i++)
        {
            float len = (mPath[i] - mPath[i - 1]).magnitude;
            if (left <= len && len > 0f) return mPath[i - 1] + (mPath[i] - mPath[i - 1]) * (left / len);
            left -= len;
        }
        return mPath[mPath.Length - 1];
    }

    float Ease(float t)
    {
        switch (mEase)
        {
            case EaseType.linear: return t;
            case EaseType.easeInOutSine: return 0.5f - 0.5f * Mathf.Cos(Mathf.PI * t);
            case EaseType.easeInOutCirc:
                return t < 0.5f ? (1f - Mathf.Sqrt(1f - 4f * t * t)) * 0.5f
                                : (1f + Mathf.Sqrt(1f - (2f - 2f * t) * (2f - 2f * t))) * 0.5f;
            case EaseType.easeInOutExpo:
                if (t <= 0f || t >= 1f) return t;
                return t < 0.5f ? Mathf.Pow(2f, 20f * t - 10f) * 0.5f : 1f - Mathf.Pow(2f, 10f - 20f * t) * 0.5f;
            case EaseType.spring: return 1f - Mathf.Cos(4.5f * Mathf.PI * t) * Mathf.Exp(-6f * t);
            default: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
        }
    }

    /// <summary>Sends the named callback: args[key] on args[key + "target"] with args[key + "params"].</summary>
    void Call(string key)
    {
        string method = mArgs[key] as string;
        if (string.IsNullOrEmpty(method)) return;
        GameObject target = mArgs[key + "target"] as GameObject;
        if (ReferenceEquals(target, null)) target = gameObject;
        if (target == null) return;
        target.SendMessage(method, mArgs[key + "params"], SendMessageOptions.DontRequireReceiver);
    }
}
