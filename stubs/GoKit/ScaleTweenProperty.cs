// Stand-in for GoKit's ScaleTweenProperty: tweens the localScale of a Transform (or of a GameObject's or Component's transform).
using UnityEngine;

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

    static Transform transformOf(object target)
    {
        if (target is Transform)
            return (Transform)target;
        if (target is GameObject)
            return ((GameObject)target).transform;
        return ((Component)target).transform;
    }

    internal override void prepare(object target)
    {
        _startValue = transformOf(target).localScale;
        _targetValue = _isRelative ? _startValue + _endValue : _endValue;
    }

    internal override void apply(object target, float fraction)
    {
        transformOf(target).localScale = fraction >= 1f ? _targetValue
            : fraction <= 0f ? _startValue
            : new Vector3(
                _startValue.x + (_targetValue.x - _startValue.x) * fraction,
                _startValue.y + (_targetValue.y - _startValue.y) * fraction,
                _startValue.z + (_targetValue.z - _startValue.z) * fraction);
    }
}
