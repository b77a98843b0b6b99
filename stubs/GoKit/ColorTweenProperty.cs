// Stand-in for GoKit's ColorTweenProperty: tweens a Color property of the target by name.
using UnityEngine;

/// <summary>
/// Lerps the named Color linearly, ignoring the ease GoKit would apply.
/// </summary>
public class ColorTweenProperty : AbstractTweenProperty
{
    readonly string _propertyName;
    readonly Color _endValue;
    Color _startValue;
    Color _targetValue;

    public ColorTweenProperty(string propertyName, Color endValue, bool isRelative = false)
        : base(isRelative)
    {
        _propertyName = propertyName;
        _endValue = endValue;
    }

    internal override void prepare(object target)
    {
        _startValue = (Color)getMember(target, _propertyName);
        _targetValue = _isRelative ? _startValue + _endValue : _endValue;
    }

    internal override void apply(object target, float fraction)
    {
        Color value = fraction >= 1f ? _targetValue : Color.Lerp(_startValue, _targetValue, fraction);
        setMember(target, _propertyName, value);
    }
}
