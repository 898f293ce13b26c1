// Stand-in for the LeanTween tweening plug-in: scale and move tweens on an LTRect that run over
// the engine's frames, with an elastic ease and a callback at the end.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LTRect
{
    public Rect rect;
    public LTRect(float x, float y, float width, float height) { rect = new Rect(x, y, width, height); }
}

/// <summary>
/// Only linear and easeOutElastic exist here; the library defines many more ease types.
/// </summary>
public enum LeanTweenType { linear, easeOutElastic }

public class LTDescr
{
    internal Func<float, float> ease = t => t;
    internal Action onComplete;
    internal Action<float> apply;
    internal float time, elapsed;

    public LTDescr setEase(LeanTweenType type)
    {
        if (type == LeanTweenType.easeOutElastic)
            ease = t => t >= 1 ? 1 : (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
        return this;
    }

    public LTDescr setOnComplete(Action action)
    {
        onComplete = action;
        return this;
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> running = new List<LTDescr>();

    /// <summary>
    /// Tweens advance on the host's AfterUpdate event, whereas LeanTween drives them from the
    /// Update of a hidden scene object it creates.
    /// </summary>
    static LeanTween() => EngineHost.AfterUpdate += Update;

    public static LTDescr scale(LTRect target, Vector2 to, float time)
    {
        var from = new Vector2(target.rect.width, target.rect.height);
        return Add(time, t => { target.rect.width = from.x + (to.x - from.x) * t; target.rect.height = from.y + (to.y - from.y) * t; });
    }

    public static LTDescr move(LTRect target, Vector2 to, float time)
    {
        var from = new Vector2(target.rect.x, target.rect.y);
        return Add(time, t => { target.rect.x = from.x + (to.x - from.x) * t; target.rect.y = from.y + (to.y - from.y) * t; });
    }

    static LTDescr Add(float time, Action<float> apply)
    {
        var tween = new LTDescr { time = time, apply = apply };
        running.Add(tween);
        return tween;
    }

    static void Update()
    {
        foreach (var tween in running.ToArray())
        {
            tween.elapsed += Time.deltaTime;
            float t = Math.Min(1, tween.elapsed / tween.time);
            tween.apply(tween.ease(t));
            if (t < 1) continue;
            running.Remove(tween);
            tween.onComplete?.Invoke();
        }
    }
}
