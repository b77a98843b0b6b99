// Stand-in for GoKit's AbstractTweenProperty: one value a GoTween drives, read and written by property name.
using System;
using System.Reflection;

public abstract class AbstractTweenProperty
{
    protected readonly bool _isRelative;

    protected AbstractTweenProperty(bool isRelative)
    {
        _isRelative = isRelative;
    }

    // Every ease runs linearly here.
    public void setEaseType(GoEaseType easeType)
    {
    }

    // Reads the start value from the target.
    internal abstract void prepare(object target);

    // Writes the value at the given fraction (0 = start, 1 = end, exactly).
    internal abstract void apply(object target, float fraction);

    protected static object getMember(object target, string name)
    {
        return property(target, name).GetValue(target, null);
    }

    protected static void setMember(object target, string name, object value)
    {
        property(target, name).SetValue(target, value, null);
    }

    static PropertyInfo property(object target, string name)
    {
        PropertyInfo found = target.GetType().GetProperty(name);
        if (found == null)
            throw new MissingMemberException(target.GetType().Name, name);
        return found;
    }
}
