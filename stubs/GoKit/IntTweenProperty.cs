// Stand-in for GoKit's IntTweenProperty: tweens an int property of the target by name (rounded).
using System;

/// <summary>
/// Rounds a linear lerp of the named int, ignoring the ease GoKit would apply.
/// </summary>
public class IntTweenProperty : AbstractTweenProperty
{
    readonly string _propertyName;
    readonly int _endValue;
    int _startValue;
    int _targetValue;

    public IntTweenProperty(string propertyName, int endValue, bool isRelative = false)
        : base(isRelative)
    {
        _propertyName = propertyName;
        _endValue = endValue;
    }

    internal override void prepare(object target)
    {
        _startValue = Convert.ToInt32(getMember(target, _propertyName));
        _targetValue = _isRelative ? _startValue + _endValue : _endValue;
    }

    internal override void apply(object target, float fraction)
    {
        int value = fraction >= 1f ? _targetValue
            : fraction <= 0f ? _startValue
            : (int)Math.Round(_startValue + (_targetValue - _startValue) * (double)fraction);
        setMember(target, _propertyName, value);
    }
}
