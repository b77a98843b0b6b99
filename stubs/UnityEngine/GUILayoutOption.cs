// Stand-in for UnityEngine.GUILayoutOption: an opaque layout option with no effect.
using System;

namespace UnityEngine
{
    public sealed class GUILayoutOption
    {
        internal GUILayoutOption()
        {
        }
    }
}
