// Small working replacement of iTween: each tween is an iTween component added to the tweened GameObject and run in its
// Update by game time. Hash keys match regardless of case (ints taken as floats); callbacks (onstart, onupdate, oncomplete)
// go by method name through SendMessage to on*target, or else the tweened object, with on*params as the argument.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    static readonly List<iTween> tweens = new List<iTween>();

    Hashtable args;
    string type, method;
    float time, elapsed, percentage;
    bool isLocal, isRunning, stopped;
    Func<float, float> ease;
    Vector3 from, to;
    float floatFrom, floatTo;

    static iTween()
    {
        Engine.Resetting += tweens.Clear;
    }

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable(args.Length / 2);
        if (args.Length % 2 != 0)
        {
            Debug.LogError("iTween Error: Hash requires an even number of arguments!");
            return null;
        }
        for (int i = 0; i < args.Length - 1; i += 2)
        {
            hash.Add(args[i], args[i + 1]);
        }
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move", "to"); }

    /// <summary>Jumps to the given position and tweens back to where the object was.</summary>
    public static void MoveFrom(GameObject target, Hashtable args)
    {
        args = CleanArgs(args);
        bool local = args.Contains("islocal") && (bool)args["islocal"];
        Vector3 current = local ? target.transform.localPosition : target.transform.position;
        Vector3 given = ReadVector(args, "position", current);
        if (local) target.transform.localPosition = given; else target.transform.position = given;
        args["position"] = current;
        Launch(target, args, "move", "from");
    }

    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale", "to"); }

    public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }

    /// <summary>Jumps to the given scale and tweens back to the object's scale.</summary>
    public static void ScaleFrom(GameObject target, Hashtable args)
    {
        args = CleanArgs(args);
        Vector3 current = target.transform.localScale;
        target.transform.localScale = ReadVector(args, "scale", current);
        args["scale"] = current;
        Launch(target, args, "scale", "from");
    }

    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotate", "to"); }

    public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, "shake", "position"); }

    public static void ShakePosition(GameObject target, Vector3 amount, float time) { ShakePosition(target, Hash("amount", amount, "time", time)); }

    public static void ShakeRotation(GameObject target, Vector3 amount, float time) { Launch(target, Hash("amount", amount, "time", time), "shake", "rotation"); }

    /// <summary>Tweens a float from 'from' to 'to'; the onupdate callback receives the value.</summary>
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "value", "float"); }

    /// <summary>Running tweens (those stopped or finished are gone).</summary>
    public static int Count()
    {
        tweens.RemoveAll(t => t == null);
        return tweens.Count;
    }

    public static int Count(GameObject target)
    {
        tweens.RemoveAll(t => t == null);
        return tweens.FindAll(t => t.gameObject == target).Count;
    }

    public static void Stop()
    {
        foreach (iTween t in tweens.ToArray()) t.Dispose();
    }

    public static void Stop(GameObject target)
    {
        foreach (iTween t in tweens.ToArray())
        {
            if (t == null || t.gameObject == target) t.Dispose();
        }
    }

    static void Launch(GameObject target, Hashtable args, string type, string method)
    {
        args = CleanArgs(args);
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.type = type;
        tween.method = method;
        // Only time, islocal and easetype are read here, and no key such as delay, speed or
        // looptype is read anywhere. iTween itself honours those, while in this stub every tween
        // starts on its first Update and runs once.
        tween.time = args.Contains("time") ? (float)args["time"] : 1f;
        tween.isLocal = args.Contains("islocal") && (bool)args["islocal"];
        tween.ease = Ease(args.Contains("easetype") ? args["easetype"].ToString() : "easeOutExpo");
        tweens.Add(tween);
    }

    /// <summary>Lower-case keys; ints and doubles become floats.</summary>
    static Hashtable CleanArgs(Hashtable args)
    {
        var clean = new Hashtable(args.Count);
        foreach (DictionaryEntry e in args)
        {
            object value = e.Value;
            if (value is int || value is double) value = Convert.ToSingle(value);
            clean[e.Key.ToString().ToLowerInvariant()] = value;
        }
        return clean;
    }

    /// <summary>A Vector3 under the key, or the current value with any x key put in.</summary>
    static Vector3 ReadVector(Hashtable args, string key, Vector3 current)
    {
        if (args.Contains(key)) return (Vector3)args[key];
        // Only an x key is read, and y and z keys are ignored. iTween takes all three axis keys.
        if (args.Contains("x")) current.x = (float)args["x"];
        return current;
    }

    void Update()
    {
        if (stopped) return;
        if (args == null) { Destroy(this); return; } // a clone made by Instantiate carries no tween
        if (!isRunning)
        {
            TweenStart();
            if (stopped) return;
        }
        elapsed += Time.deltaTime;
        percentage = time <= 0 ? 1f : Math.Min(1f, elapsed / time);
        Apply();
        if (percentage < 1f)
        {
            Callback("onupdate");
            return;
        }
        Callback("onupdate");
        Dispose();
        Callback("oncomplete");
    }

    void TweenStart()
    {
        isRunning = true;
        ConflictCheck();
        Transform tr = transform;
        switch (type)
        {
            case "move":
                from = isLocal ? tr.localPosition : tr.position;
                to = ReadVector(args, "position", from);
                break;
            case "scale":
                from = tr.localScale;
                to = ReadVector(args, "scale", from);
                break;
            case "rotate":
                from = isLocal ? tr.localEulerAngles : tr.eulerAngles;
                to = ReadVector(args, "rotation", from);
                to = new Vector3(Clerp(from.x, to.x, 1), Clerp(from.y, to.y, 1), Clerp(from.z, to.z, 1));
                break;
            case "shake":
                from = method == "position" ? (isLocal ? tr.localPosition : tr.position) : tr.localEulerAngles;
                to = ReadVector(args, "amount", Vector3.zero);
                break;
            case "value":
                floatFrom = (float)args["from"];
                floatTo = (float)args["to"];
                break;
        }
        Callback("onstart");
    }

    /// <summary>A newer tween of the same kind on the same object replaces an older running one (value tweens never clash).</summary>
    void ConflictCheck()
    {
        if (type == "value") return;
        foreach (iTween t in tweens.ToArray())
        {
            if (t != this && t != null && t.gameObject == gameObject && t.isRunning && t.type == type && t.method == method) t.Dispose();
        }
    }

    void Apply()
    {
        Transform tr = transform;
        float e = ease(percentage);
        switch (type)
        {
            case "move":
                Vector3 p = Vector3.LerpUnclamped(from, to, e);
                if (isLocal) tr.localPosition = p; else tr.position = p;
                break;
            case "scale":
                tr.localScale = Vector3.LerpUnclamped(from, to, e);
                break;
            case "rotate":
                Vector3 r = Vector3.LerpUnclamped(from, to, e);
                if (isLocal) tr.localEulerAngles = r; else tr.eulerAngles = r;
                break;
            case "shake":
                float d = 1 - percentage;
                var shake = new Vector3(UnityEngine.Random.Range(-to.x * d, to.x * d), UnityEngine.Random.Range(-to.y * d, to.y * d), UnityEngine.Random.Range(-to.z * d, to.z * d));
                if (method == "rotation") tr.localEulerAngles = from + shake;
                else if (isLocal) tr.localPosition = from + shake;
                else tr.position = from + shake;
                break;
            case "value":
                args["onupdateparams"] = floatFrom + (floatTo - floatFrom) * e;
                break;
        }
    }

    void Callback(string name)
    {
        if (!args.Contains(name)) return;
        GameObject target = args.Contains(name + "target") ? (GameObject)args[name + "target"] : gameObject;
        if (target == null) return;
        object param = args[name + "params"];
        if (param == null) target.SendMessage((string)args[name], SendMessageOptions.DontRequireReceiver);
        else target.SendMessage((string)args[name], param, SendMessageOptions.DontRequireReceiver);
    }

    void Dispose()
    {
        stopped = true;
        isRunning = false;
        tweens.Remove(this);
        if (this != null) Destroy(this);
    }

    static float Clerp(float start, float end, float value)
    {
        float half = 180f, diff = ((end - start) % 360f + 540f) % 360f - half;
        return start + diff * value;
    }

    static Func<float, float> Ease(string name)
    {
        // Any name other than these four falls to easeOutExpo. In this stub, linear or
        // easeInOutSine ease as easeOutExpo, unlike iTween, which has its own curve for each of
        // those ease types.
        switch (name.ToLowerInvariant())
        {
            case "spring":
                return x => (float)((Math.Sin(x * Math.PI * (0.2f + 2.5f * x * x * x)) * Math.Pow(1f - x, 2.2f) + x) * (1f + 1.2f * (1f - x)));
            case "easeinback": return x => x * x * (2.70158f * x - 1.70158f);
            case "easeoutbounce": return Bounce;
            case "easeoutelastic": return Elastic;
            default: return x => x >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * x); // easeOutExpo, iTween's default
        }
    }

    static float Bounce(float x)
    {
        if (x < 1 / 2.75f) return 7.5625f * x * x;
        if (x < 2 / 2.75f) { x -= 1.5f / 2.75f; return 7.5625f * x * x + 0.75f; }
        if (x < 2.5f / 2.75f) { x -= 2.25f / 2.75f; return 7.5625f * x * x + 0.9375f; }
        x -= 2.625f / 2.75f;
        return 7.5625f * x * x + 0.984375f;
    }

    static float Elastic(float x)
    {
        if (x <= 0 || x >= 1) return x <= 0 ? 0 : 1;
        const float p = 0.3f;
        return (float)(Math.Pow(2, -10 * x) * Math.Sin((x - p / 4) * (2 * Math.PI) / p) + 1);
    }
}
