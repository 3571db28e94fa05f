// Stand-in for the LeanTween plug-in: moves, scales and colours an object to the end value over
// the given time, in the engine stand-in's frame loop.
using System;
using StandIn;
using UnityEngine;

public class LTDescr { }

public class LeanTween : MonoBehaviour
{
    public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        float from = t.localPosition.x;
        return Add(gameObject, time, p => t.localPosition = new Vector3(from + (to - from) * p, t.localPosition.y, t.localPosition.z));
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        float from = t.localPosition.y;
        return Add(gameObject, time, p => t.localPosition = new Vector3(t.localPosition.x, from + (to - from) * p, t.localPosition.z));
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        Vector3 from = t.localScale;
        return Add(gameObject, time, p => t.localScale = from + (to - from) * p);
    }

    public static LTDescr color(GameObject gameObject, Color to, float time)
    {
        Renderer r = gameObject.GetComponent<Renderer>();
        if (r == null) return new LTDescr();
        Color from = r.color;
        return Add(gameObject, time, p => r.color = new Color(from.r + (to.r - from.r) * p, from.g + (to.g - from.g) * p,
            from.b + (to.b - from.b) * p, from.a + (to.a - from.a) * p));
    }

    /// <summary>Stops the object's running tweens where they are.</summary>
    public static void pause(GameObject gameObject)
    {
        // Unlike LeanTween, whose paused tweens can be resumed, this drops them, so the object
        // stays where it is.
        Engine.tweens.RemoveAll(t => t.target == gameObject);
    }

    static LTDescr Add(GameObject target, float time, Action<float> apply)
    {
        Engine.tweens.Add(new Tween { target = target, start = Engine.now, duration = time, apply = apply });
        return new LTDescr();
    }
}
