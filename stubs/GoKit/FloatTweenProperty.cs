// Stand-in for GoKit's FloatTweenProperty: tweens a float property of the target by name.
using System;

/// <summary>
/// Lerps the named float linearly, ignoring the ease GoKit would apply.
/// </summary>
public class FloatTweenProperty : AbstractTweenProperty
{
    readonly string _propertyName;
    readonly float _endValue;
    float _startValue;
    float _targetValue;

    public FloatTweenProperty(string propertyName, float endValue, bool isRelative = false)
        : base(isRelative)
    {
        _propertyName = propertyName;
        _endValue = endValue;
    }

    internal override void prepare(object target)
    {
        _startValue = Convert.ToSingle(getMember(target, _propertyName));
        _targetValue = _isRelative ? _startValue + _endValue : _endValue;
    }

    internal override void apply(object target, float fraction)
    {
        float value = fraction >= 1f ? _targetValue : UnityEngine.Mathf.Lerp(_startValue, _targetValue, fraction);
        setMember(target, _propertyName, value);
    }
}
