// Stand-in for the LeanTween tween library (move, moveLocal, scale with eases, delay, completion, ping-pong), written for this project's scripts.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This stub has only these nine eases, while LeanTween's LeanTweenType has many more, such as
/// easeInOutQuad and the bounce eases.
/// </summary>
public enum LeanTweenType
{
    linear, easeInQuad, easeOutQuad, easeInSine, easeOutSine,
    easeInBack, easeOutBack, easeInOutBack, easeOutElastic
}

public class LTDescr
{
    internal enum Kind { Move, MoveLocal, Scale, CanvasMove }

    internal readonly GameObject target;
    private readonly Kind _kind;
    private readonly float _time;
    private Vector3 _from;
    private Vector3 _to;
    private LeanTweenType _ease = LeanTweenType.linear;
    private float _delay;
    private float _passed;
    private bool _started;
    private bool _pingPong;
    private Action _onComplete;

    internal LTDescr(GameObject target, Kind kind, Vector3 to, float time)
    {
        this.target = target;
        _kind = kind;
        _to = to;
        _time = time;
    }

    public LTDescr setEase(LeanTweenType ease) { _ease = ease; return this; }
    public LTDescr setDelay(float delay) { _delay = delay; return this; }
    public LTDescr setOnComplete(Action onComplete) { _onComplete = onComplete; return this; }
    /// <summary>Goes back and forth between start and target forever; never completes.</summary>
    public LTDescr setLoopPingPong() { _pingPong = true; return this; }

    /// <summary>Advances by dt; true when finished.</summary>
    internal bool Advance(float dt)
    {
        _passed += dt;
        if (_passed < _delay)
            return false;
        if (!_started)
        {
            // The start value is read when the delay is over, as the object stands then.
            _from = Read();
            _started = true;
        }
        float t = _time <= 0f ? 1f : (_passed - _delay) / _time;
        while (_pingPong && t >= 1f)
        {
            Vector3 turn = _from;
            _from = _to;
            _to = turn;
            _passed -= _time;
            t -= 1f;
        }
        if (t > 1f)
            t = 1f;
        Write(_from + (_to - _from) * Ease(_ease, t));
        return t >= 1f;
    }

    internal void Complete()
    {
        if (_onComplete != null)
            _onComplete();
    }

    private Vector3 Read()
    {
        Transform tr = target.transform;
        switch (_kind)
        {
            case Kind.Move: return tr.position;
            case Kind.MoveLocal: return tr.localPosition;
            case Kind.CanvasMove: return target.GetComponent<RectTransform>().anchoredPosition3D;
            default: return tr.localScale;
        }
    }

    private void Write(Vector3 v)
    {
        Transform tr = target.transform;
        switch (_kind)
        {
            case Kind.Move: tr.position = v; break;
            case Kind.MoveLocal: tr.localPosition = v; break;
            case Kind.CanvasMove: target.GetComponent<RectTransform>().anchoredPosition3D = v; break;
            default: tr.localScale = v; break;
        }
    }

    private static float Ease(LeanTweenType ease, float t)
    {
        const float s = 1.70158f;
        const float halfPi = (float)(Math.PI / 2);
        switch (ease)
        {
            case LeanTweenType.easeInQuad: return t * t;
            case LeanTweenType.easeOutQuad: return 1f - (1f - t) * (1f - t);
            case LeanTweenType.easeInSine: return 1f - (float)Math.Cos(t * halfPi);
            case LeanTweenType.easeOutSine: return (float)Math.Sin(t * halfPi);
            case LeanTweenType.easeInBack: return t * t * ((s + 1f) * t - s);
            case LeanTweenType.easeOutBack: { float u = t - 1f; return 1f + u * u * ((s + 1f) * u + s); }
            case LeanTweenType.easeInOutBack:
            {
                const float s2 = s * 1.525f;
                if (t < 0.5f) { float u = 2f * t; return 0.5f * u * u * ((s2 + 1f) * u - s2); }
                float w = 2f * t - 2f;
                return 0.5f * (w * w * ((s2 + 1f) * w + s2) + 2f);
            }
            case LeanTweenType.easeOutElastic:
                if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
                return (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
            default: return t;
        }
    }
}

public static class LeanTween
{
    /// <summary>
    /// This stub grows the list without limit, while LeanTween keeps a fixed pool of tween slots
    /// (400 by default, set by LeanTween.init) and warns when the pool runs out.
    /// </summary>
    private static readonly List<LTDescr> _tweens = new List<LTDescr>();

    public static LTDescr move(GameObject gameObject, Vector3 to, float time) { return Add(gameObject, LTDescr.Kind.Move, to, time); }
    /// <summary>Moves a UI element's anchored position.</summary>
    public static LTDescr move(RectTransform rectTrans, Vector3 to, float time) { return Add(rectTrans.gameObject, LTDescr.Kind.CanvasMove, to, time); }
    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time) { return Add(gameObject, LTDescr.Kind.MoveLocal, to, time); }
    public static LTDescr scale(GameObject gameObject, Vector3 to, float time) { return Add(gameObject, LTDescr.Kind.Scale, to, time); }
    public static LTDescr scale(RectTransform rectTrans, Vector3 to, float time) { return Add(rectTrans.gameObject, LTDescr.Kind.Scale, to, time); }

    public static bool isTweening(GameObject gameObject)
    {
        return _tweens.Exists(d => d.target == gameObject);
    }

    /// <summary>Stops every tween of the object without calling its completion.</summary>
    public static void cancel(GameObject gameObject)
    {
        _tweens.RemoveAll(d => d.target == gameObject);
    }

    private static LTDescr Add(GameObject gameObject, LTDescr.Kind kind, Vector3 to, float time)
    {
        LTDescr d = new LTDescr(gameObject, kind, to, time);
        _tweens.Add(d);
        return d;
    }

    /// <summary>Run by PlayerLoop.Step each frame.</summary>
    internal static void Update()
    {
        float dt = Time.deltaTime;
        // Completions may start or cancel tweens, so work on a copy.
        foreach (LTDescr d in _tweens.ToArray())
        {
            if (!_tweens.Contains(d))
                continue;
            if (d.target == null)
            {
                // The object was destroyed: the tween is dropped.
                _tweens.Remove(d);
                continue;
            }
            if (d.Advance(dt))
            {
                _tweens.Remove(d);
                d.Complete();
            }
        }
    }
}
