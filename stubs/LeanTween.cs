// Stand-in for the LeanTween package: value, scale and move tweens advanced by Time.deltaTime.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// In this stub a tween's Step runs only when LeanTween.Step is called, whereas LeanTween itself
/// updates its tweens every frame on its own.
/// </summary>
public class LTDescr
{
    internal float time, elapsed;
    internal Action<float> apply;
    Action<float> onUpdate;
    Action onComplete;
    bool easeOutBack;

    public LTDescr setOnUpdate(Action<float> action)
    {
        onUpdate = action;
        return this;
    }

    public LTDescr setOnComplete(Action action)
    {
        onComplete = action;
        return this;
    }

    public LTDescr setEaseOutBack()
    {
        easeOutBack = true;
        return this;
    }

    /// <summary>
    /// Returns true once the tween has ended.
    /// </summary>
    internal bool Step()
    {
        elapsed += Time.deltaTime;
        float t = Math.Min(1, elapsed / time);
        if (easeOutBack)
        {
            t = (t - 1) * (t - 1) * (2.70158f * (t - 1) + 1.70158f) + 1;
        }
        apply(t);
        if (elapsed < time)
        {
            return false;
        }
        onComplete?.Invoke();
        return true;
    }

    internal LTDescr Update(float t)
    {
        onUpdate?.Invoke(t);
        return this;
    }
}

public static class LeanTween
{
    static List<LTDescr> tweens = new List<LTDescr>();

    public static LTDescr value(float from, float to, float time)
    {
        LTDescr d = null;
        return d = Add(time, t => d.Update(from + (to - from) * t));
    }

    public static LTDescr scale(GameObject target, Vector3 to, float time)
    {
        Vector3 from = target.transform.localScale;
        return Add(time, t => target.transform.localScale = from + (to - from) * t);
    }

    public static LTDescr move(GameObject target, Vector3 to, float time)
    {
        Vector3 from = target.transform.position;
        return Add(time, t => target.transform.position = from + (to - from) * t);
    }

    public static LTDescr move(RectTransform target, Vector3 to, float time)
    {
        Vector3 from = target.anchoredPosition;
        return Add(time, t =>
        {
            Vector3 p = from + (to - from) * t;
            target.anchoredPosition = new Vector2(p.x, p.y);
        });
    }

    public static void cancelAll()
    {
        tweens = new List<LTDescr>();
    }

    internal static void Step()
    {
        foreach (var tween in tweens.ToList().Where(tween => tweens.Contains(tween) && tween.Step()))
        {
            tweens.Remove(tween);
        }
    }

    static LTDescr Add(float time, Action<float> apply)
    {
        var d = new LTDescr { time = time, apply = apply };
        tweens.Add(d);
        return d;
    }
}

public static class LeanTweenExt
{
    public static LTDescr LeanMoveX(this RectTransform target, float to, float time)
    {
        return LeanTween.move(target, new Vector3(to, target.anchoredPosition.y, 0), time);
    }

    public static LTDescr LeanMoveY(this RectTransform target, float to, float time)
    {
        return LeanTween.move(target, new Vector3(target.anchoredPosition.x, to, 0), time);
    }
}
