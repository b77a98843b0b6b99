// Stand-in for GoKit's GoTween: tweens named properties of a target object, set by reflection.
using System;
using System.Collections.Generic;

/// <summary>
/// Hands every config property one target: onStart reads all start values, and apply writes each
/// frame's fraction to them.
/// </summary>
public class GoTween : AbstractGoTween
{
    readonly object _target;
    readonly List<AbstractTweenProperty> _properties;

    public GoTween(object target, float duration, GoTweenConfig config, Action<AbstractGoTween> onComplete = null)
    {
        _target = target;
        _duration = duration;
        _delay = config.delay;
        _iterations = config.iterations;
        _loopType = config.loopType;
        _properties = new List<AbstractTweenProperty>(config.tweenProperties);
        isTimeScaleIndependent = config.isTimeScaleIndependent;
        _onComplete = onComplete;
    }

    internal override object tweenTarget { get { return _target; } }

    protected override void onStart()
    {
        foreach (AbstractTweenProperty property in _properties)
            property.prepare(_target);
    }

    protected override void apply(float fraction)
    {
        foreach (AbstractTweenProperty property in _properties)
            property.apply(_target, fraction);
    }
}
