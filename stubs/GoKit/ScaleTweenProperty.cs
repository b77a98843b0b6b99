// Stand-in for GoKit's ScaleTweenProperty: tweens the localScale of a Transform.
using UnityEngine;

/// <summary>
/// Lerps the Transform's localScale linearly, ignoring the ease GoKit would apply.
/// </summary>
public class ScaleTweenProperty : AbstractTweenProperty
{
    readonly Vector3 _endValue;
    Vector3 _startValue;
    Vector3 _targetValue;

    public ScaleTweenProperty(Vector3 endValue, bool isRelative = false)
        : base(isRelative)
    {
        _endValue = endValue;
    }

    internal override void prepare(object target)
    {
        _startValue = ((Transform)target).localScale;
        _targetValue = _isRelative ? _startValue + _endValue : _endValue;
    }

    internal override void apply(object target, float fraction)
    {
        ((Transform)target).localScale = fraction >= 1f ? _targetValue : Vector3.Lerp(_startValue, _targetValue, fraction);
    }
}
