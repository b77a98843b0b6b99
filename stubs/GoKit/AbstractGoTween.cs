// Stand-in for GoKit's AbstractGoTween: the clock of a tween (delay, iterations, loop type, pause) and its completion.
using System;
using UnityEngine;

public abstract class AbstractGoTween
{
    protected float _delay;
    protected float _duration;
    protected int _iterations = 1;
    protected GoLoopType _loopType = GoLoopType.RestartFromBeginning;
    protected Action<AbstractGoTween> _onComplete;

    // Frame times add up in floats; a tween within this of its end is at its end.
    const double Tolerance = 1e-5;

    double _elapsed;    // seconds since play began, delay included
    bool _started;      // start values read (after the delay)
    bool _paused;
    bool _complete;

    public bool autoRemoveOnComplete { get; set; } = true;

    // Advance on unscaled time (Time.realtimeSinceStartup) instead of Time.deltaTime.
    public bool isTimeScaleIndependent { get; set; }

    // Reads the start values of every property; called each time the tween starts from its beginning.
    protected abstract void onStart();

    // Sets every property to the given fraction (0 = start values, 1 = end values).
    protected abstract void apply(float fraction);

    // The tweened object, so Go can drop tweens whose target was destroyed.
    internal abstract object tweenTarget { get; }

    public virtual void play()
    {
        _paused = false;
    }

    // Back to the beginning and paused; the start values are read again when it next starts,
    // so a caller may set them (e.g. a scale of zero) before calling play().
    public virtual void rewind(bool skipDelay = true)
    {
        _elapsed = skipDelay ? _delay : 0f;
        _started = false;
        _complete = false;
        _paused = true;
    }

    public void restart(bool skipDelay = true)
    {
        rewind(skipDelay);
        play();
    }

    // Called by Go once a frame with the scaled or unscaled frame seconds.
    internal void update(float deltaTime)
    {
        if (_paused || _complete)
            return;

        _elapsed += deltaTime;
        if (_elapsed < _delay - Tolerance)
            return;

        if (!_started)
        {
            _started = true;
            onStart();
        }

        double t = _elapsed - _delay;
        if (_iterations >= 0 && (_duration <= 0f || t >= (double)_duration * _iterations - Tolerance))
        {
            // Finished: PingPong after an even number of iterations is back at the start.
            bool atStart = _loopType == GoLoopType.PingPong && _iterations % 2 == 0 && _iterations > 0;
            apply(atStart ? 0f : 1f);
            _complete = true;
            if (autoRemoveOnComplete)
                Go.removeTween(this);
            if (_onComplete != null)
                _onComplete(this);
            return;
        }

        if (_duration <= 0f)
        {
            apply(1f);
            return;
        }

        int iteration = (int)(t / _duration);
        float fraction = Mathf.Clamp01((float)((t - (double)iteration * _duration) / _duration));
        if (_loopType == GoLoopType.PingPong && iteration % 2 == 1)
            fraction = 1f - fraction;
        apply(fraction);
    }
}
