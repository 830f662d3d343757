// A small replacement for the iTween script package (not the package itself): each call adds a
// tween to the target that runs over the engine's frames by Time.deltaTime. It waits "delay",
// calls "onstart" when it starts and "oncomplete" when it ends, by SendMessage; pingPong loops run
// until stopped. Every ease type runs linearly.
using System;
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutBounce, easeOutCubic, easeOutBack, easeInOutBack, easeInOutCirc }

    public enum LoopType { none, loop, pingPong }

    enum Property { Position, Scale, Rotation }

    /// <summary>
    /// To tweens go from the start value to a target; By tweens add an offset that grows to the
    /// amount; Shake and Punch offsets die away, so they end where they began.
    /// </summary>
    enum Motion { To, By, Shake, Punch }

    Hashtable args;
    Property property;
    Motion motion;
    string tweenName;
    bool isLocal, isStarted, isPingPong;
    float time, delay, elapsed;
    Vector3 from, to, amount, offset;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Property.Position, Motion.To); }
    public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, Property.Position, Motion.By); }
    public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Property.Scale, Motion.To); }
    public static void ScaleBy(GameObject target, Hashtable args) { Launch(target, args, Property.Scale, Motion.To); }
    public static void RotateTo(GameObject target, Vector3 rotation, float time) { RotateTo(target, Hash("rotation", rotation, "time", time)); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Property.Rotation, Motion.To); }
    public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, args, Property.Rotation, Motion.By); }
    public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, args, Property.Rotation, Motion.Shake); }
    public static void PunchPosition(GameObject target, Hashtable args) { Launch(target, args, Property.Position, Motion.Punch); }
    public static void PunchRotation(GameObject target, Hashtable args) { Launch(target, args, Property.Rotation, Motion.Punch); }

    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
            Destroy(tween);
    }

    public static void StopByName(GameObject target, string name)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            if (tween.tweenName == name)
                Destroy(tween);
        }
    }

    static void Launch(GameObject target, Hashtable args, Property property, Motion motion)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.property = property;
        tween.motion = motion;
        tween.tweenName = args["name"] as string;
        tween.isLocal = args["islocal"] is bool && (bool)args["islocal"];
        tween.isPingPong = args["looptype"] is LoopType && (LoopType)args["looptype"] == LoopType.pingPong;
        tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
    }

    void Update()
    {
        if (delay > 0f)
        {
            delay -= Time.deltaTime;
            if (delay > 0f)
                return;
        }
        if (!isStarted)
            Begin();
        elapsed += Time.deltaTime;
        float fraction = time > 0f ? Mathf.Min(1f, elapsed / time) : 1f;
        Apply(fraction);
        if (fraction < 1f)
            return;
        if (isPingPong)
        {
            Vector3 end = to;
            to = from;
            from = end;
            elapsed = 0f;
            return;
        }
        Callback("oncomplete");
        Destroy(this);
    }

    void Begin()
    {
        isStarted = true;
        from = Value;
        string key = property == Property.Position ? "position" : property == Property.Scale ? "scale" : "rotation";
        if (motion == Motion.To)
        {
            // ScaleBy multiplies the start scale by its amount; the other To tweens take a
            // vector, or single axes over the start value.
            if (args.ContainsKey("amount"))
                to = Vector3.Scale(from, (Vector3)args["amount"]);
            else
                to = args.ContainsKey(key) ? (Vector3)args[key] : Axes(from);
        }
        else
        {
            amount = args.ContainsKey("amount") ? (Vector3)args["amount"] : Axes(Vector3.zero);
        }
        Callback("onstart");
    }

    void Apply(float fraction)
    {
        if (motion == Motion.To)
        {
            Value = Vector3.Lerp(from, to, fraction);
            return;
        }
        if (motion == Motion.Shake)
        {
            // A shake sets its start value plus the dying random offset, so it ends at its start
            // even when another tween has moved the value meanwhile.
            Value = from + new Vector3(Random.Range(-amount.x, amount.x), Random.Range(-amount.y, amount.y), Random.Range(-amount.z, amount.z)) * (1f - fraction);
            return;
        }
        Vector3 next = amount * fraction;
        if (motion == Motion.Punch)
            next = amount * (Mathf.Sin(2f * Mathf.PI * fraction) * (1f - fraction));
        // Offsets are added as deltas, so tweens on the same property add up.
        Value = Value + next - offset;
        offset = next;
    }

    Vector3 Axes(Vector3 start)
    {
        return new Vector3(Axis("x", start.x), Axis("y", start.y), Axis("z", start.z));
    }

    float Axis(string key, float start)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : start;
    }

    void Callback(string key)
    {
        string method = args[key] as string;
        if (method == null)
            return;
        GameObject target = args[key + "target"] as GameObject ?? gameObject;
        if (args.ContainsKey(key + "params"))
            target.SendMessage(method, args[key + "params"]);
        else
            target.SendMessage(method);
    }

    Vector3 Value
    {
        get
        {
            switch (property)
            {
                case Property.Position:
                    return isLocal || motion == Motion.Punch ? transform.localPosition : transform.position;
                case Property.Scale:
                    return transform.localScale;
                default:
                    return (isLocal || motion != Motion.To ? transform.localRotation : transform.rotation).eulerAngles;
            }
        }
        set
        {
            switch (property)
            {
                case Property.Position:
                    if (isLocal || motion == Motion.Punch)
                        transform.localPosition = value;
                    else
                        transform.position = value;
                    break;
                case Property.Scale:
                    transform.localScale = value;
                    break;
                default:
                    if (isLocal || motion != Motion.To)
                        transform.localRotation = Quaternion.Euler(value);
                    else
                        transform.rotation = Quaternion.Euler(value);
                    break;
            }
        }
    }
}
