// Stand-in for UnityEngine.HideInInspector: hides a field from the inspector; still serialized.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }
}
