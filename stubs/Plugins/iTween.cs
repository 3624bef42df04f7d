// Small working replacement of the iTween asset (not the asset itself), written from the game's
// calls: MoveTo and ScaleTo move or scale a GameObject to the x, y, z given over the given time with
// the given ease. Keys are read in any case; a missing axis keeps its value, a missing time is 1 s.
// A new tween of the same kind on the same object replaces the running one.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeOutQuad,
        easeInCubic,
        easeInBack,
        easeOutExpo,
        easeOutElastic
    }

    private bool scaling;
    private bool replaced;
    private Vector3 from, to;
    private float duration, elapsed;
    private EaseType ease;

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, false, args);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, true, args);
    }

    private static void Launch(GameObject target, bool scaling, Hashtable args)
    {
        foreach (iTween running in target.GetComponents<iTween>())
            if (running.scaling == scaling)
            {
                running.replaced = true;
                Destroy(running);
            }
        iTween tween = target.AddComponent<iTween>();
        tween.scaling = scaling;
        tween.from = scaling ? target.transform.localScale : target.transform.position;
        tween.to = tween.from;
        tween.duration = 1f;
        tween.ease = EaseType.easeOutExpo;
        foreach (DictionaryEntry entry in args)
        {
            string key = entry.Key.ToString().ToLowerInvariant();
            if (key == "x") tween.to.x = Convert.ToSingle(entry.Value);
            else if (key == "y") tween.to.y = Convert.ToSingle(entry.Value);
            else if (key == "z") tween.to.z = Convert.ToSingle(entry.Value);
            else if (key == "time") tween.duration = Convert.ToSingle(entry.Value);
            else if (key == "easetype") tween.ease = (EaseType)entry.Value;
        }
    }

    void Update()
    {
        if (replaced)
            return;
        elapsed += Time.deltaTime;
        float t = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
        Vector3 value = from + (to - from) * Ease(ease, t);
        if (scaling)
            transform.localScale = value;
        else
            transform.position = value;
        if (t >= 1)
            Destroy(this);
    }

    /// <summary>
    /// Progress 0..1 through the ease curve: 0 at the start and 1 at the end.
    /// </summary>
    private static float Ease(EaseType type, float t)
    {
        switch (type)
        {
            case EaseType.easeOutQuad: return 1 - (1 - t) * (1 - t);
            case EaseType.easeInCubic: return t * t * t;
            case EaseType.easeInBack: return t * t * (2.70158f * t - 1.70158f);
            case EaseType.easeOutExpo: return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
            case EaseType.easeOutElastic: return t >= 1 ? 1 : 1 + (float)(Math.Pow(2, -10 * t) * Math.Sin((t - 0.075) * 2 * Math.PI / 0.3));
            default: return t;
        }
    }
}
