// Stand-in for GoKit's AbstractTweenProperty: one value a GoTween drives, read and written by member name.
using System;
using System.Reflection;

public abstract class AbstractTweenProperty
{
    protected readonly bool _isRelative;
    protected GoEaseType _easeType = GoEaseType.Linear;

    protected AbstractTweenProperty(bool isRelative)
    {
        _isRelative = isRelative;
    }

    // Kept for the record; every ease runs linearly here.
    public void setEaseType(GoEaseType easeType)
    {
        _easeType = easeType;
    }

    // Reads the start value from the target.
    internal abstract void prepare(object target);

    // Writes the value at the given fraction (0 = start, 1 = end, exactly).
    internal abstract void apply(object target, float fraction);

    protected static object getMember(object target, string name)
    {
        PropertyInfo property = findProperty(target, name);
        if (property != null)
            return property.GetValue(target, null);
        FieldInfo field = findField(target, name);
        if (field != null)
            return field.GetValue(target);
        throw new MissingMemberException(target.GetType().Name, name);
    }

    protected static void setMember(object target, string name, object value)
    {
        PropertyInfo property = findProperty(target, name);
        if (property != null)
        {
            property.SetValue(target, value, null);
            return;
        }
        FieldInfo field = findField(target, name);
        if (field != null)
        {
            field.SetValue(target, value);
            return;
        }
        throw new MissingMemberException(target.GetType().Name, name);
    }

    const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    static PropertyInfo findProperty(object target, string name)
    {
        for (Type type = target.GetType(); type != null; type = type.BaseType)
        {
            PropertyInfo property = type.GetProperty(name, Flags | BindingFlags.DeclaredOnly);
            if (property != null && property.CanRead && property.CanWrite)
                return property;
        }
        return null;
    }

    static FieldInfo findField(object target, string name)
    {
        for (Type type = target.GetType(); type != null; type = type.BaseType)
        {
            FieldInfo field = type.GetField(name, Flags | BindingFlags.DeclaredOnly);
            if (field != null)
                return field;
        }
        return null;
    }
}
