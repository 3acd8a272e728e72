// Stand-in for the iTween animation library: ValueTo runs a value from "from" to "to" over "time"
// seconds on the host's frames, sending "onupdate" with the value and "oncomplete" at the end to the
// target object, as iTween does; RotateAdd turns the object by "z" degrees over "time", again and
// again with "looptype" loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween
{
    public enum LoopType { loop }

    public enum EaseType { linear }

    static readonly List<iTween> running = new List<iTween>();
    static bool hooked;

    GameObject target;
    float from, to, time, elapsed;
    string onUpdate, onComplete;
    float rotated;
    bool rotate, loop;

    static iTween() { Runtime.OnReset(() => { running.Clear(); hooked = false; }); }

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        running.Add(new iTween
        {
            target = target,
            from = Convert.ToSingle(args["from"]),
            to = Convert.ToSingle(args["to"]),
            time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f,
            onUpdate = args["onupdate"] as string,
            onComplete = args["oncomplete"] as string,
        });
        if (!hooked)
        {
            hooked = true;
            Runtime.lateTick += Tick;
        }
    }

    public static void RotateAdd(GameObject target, Hashtable args)
    {
        ValueTo(target, Hash("from", 0f, "to", Convert.ToSingle(args["z"]), "time", args["time"]));
        iTween t = running[running.Count - 1];
        t.rotate = true;
        t.loop = args["looptype"] is LoopType type && type == LoopType.loop;
    }

    /// <summary>The tweens running on target.</summary>
    public static int Count(GameObject target) { return running.Count(t => t.target == target); }

    public static void Stop(GameObject target) { running.RemoveAll(t => t.target == target); }

    static void Tick()
    {
        foreach (iTween t in running.ToList())
        {
            if (!t.target)
            {
                running.Remove(t);
                continue;
            }
            t.elapsed += Time.deltaTime;
            float p = t.time <= 0f ? 1f : Mathf.Clamp01(t.elapsed / t.time);
            if (t.onUpdate != null) t.target.SendMessage(t.onUpdate, Mathf.Lerp(t.from, t.to, p));
            if (t.rotate)
            {
                float angle = Mathf.Lerp(t.from, t.to, p);
                t.target.transform.Rotate(0f, 0f, angle - t.rotated);
                t.rotated = angle;
            }
            if (p < 1f) continue;
            if (t.loop)
            {
                t.elapsed = t.rotated = 0f;
                continue;
            }
            running.Remove(t);
            if (t.onComplete != null) t.target.SendMessage(t.onComplete);
        }
    }
}
