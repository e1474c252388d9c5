// Stand-in for iTween, the tweening package. A tween is not animated here: ScaleTo and ScaleBy set
// the end state at once, on the x and y (and z, when given) of the object's local scale.
using System;
using System.Collections;
using UnityEngine;

public class iTween
{
    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Vector3 s = target.transform.localScale;
        target.transform.localScale = new Vector3(Axis(args, "x", s.x), Axis(args, "y", s.y), Axis(args, "z", s.z));
    }

    public static void ScaleBy(GameObject target, Hashtable args)
    {
        Vector3 s = target.transform.localScale;
        target.transform.localScale = new Vector3(s.x * Axis(args, "x", 1), s.y * Axis(args, "y", 1), s.z * Axis(args, "z", 1));
    }

    static float Axis(Hashtable args, string key, float otherwise)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
    }
}
