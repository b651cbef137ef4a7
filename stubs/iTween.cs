// Stand-in for iTween, the tween library: no easing and no frames in between. After "delay" + "time"
// seconds (unscaled with "ignoretimescale") a tween puts its object at its end and sends "oncomplete".
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween
{
    class Tween { public GameObject target; public Hashtable args; public bool unscaled; public float at; public Action<Transform> finish; }
    static List<Tween> tweens = new List<Tween>();

    // Keys are kept in lower case, so "Time" and "time" are one key.
    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            hash[((string)args[i]).ToLower()] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        bool local = get(args, "islocal", false);
        add(target, args, t =>
        {
            Vector3 p = local ? t.localPosition : t.position;
            p = new Vector3(get(args, "x", p.x), get(args, "y", p.y), get(args, "z", p.z));
            if (local) t.localPosition = p; else t.position = p;
        });
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        add(target, args, t =>
        {
            Vector3 e = t.eulerAngles;
            t.rotation = Quaternion.Euler(e.x, get(args, "y", e.y), e.z);
        });
    }

    // Growing from zero ends at the object's own scale, which it never left here.
    public static void ScaleFrom(GameObject target, Hashtable args) { add(target, args, t => { }); }

    public static void Stop() { tweens.Clear(); }

    static void add(GameObject target, Hashtable args, Action<Transform> finish)
    {
        bool unscaled = get(args, "ignoretimescale", false);
        tweens.Add(new Tween { target = target, args = args, unscaled = unscaled, finish = finish,
            at = now(unscaled) + get(args, "delay", 0f) + get(args, "time", 0f) });
    }

    static float now(bool unscaled) { return unscaled ? Time.unscaledTime : Time.time; }

    static T get<T>(Hashtable args, string key, T otherwise) { return args.ContainsKey(key) ? (T)Convert.ChangeType(args[key], typeof(T)) : otherwise; }

    internal static void Step()
    {
        foreach (Tween tween in tweens.ToArray())
        {
            if (tween.target != null && now(tween.unscaled) < tween.at)
                continue;
            tweens.Remove(tween);
            if (tween.target == null)
                continue;
            tween.finish(tween.target.transform);
            if (tween.args.ContainsKey("oncomplete"))
                ((GameObject)(tween.args["oncompletetarget"] ?? tween.target)).SendMessage((string)tween.args["oncomplete"]);
        }
    }
}
