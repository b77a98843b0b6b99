// Stand-in for UnityEngine's small enums (FFTWindow, ForceMode, KeyCode, RuntimePlatform, SendMessageOptions, Space, WrapMode).
using System;

namespace UnityEngine
{
    /// <summary>
    /// These enums declare only a few of Unity's members each.
    /// </summary>
    public enum FFTWindow
    {
        BlackmanHarris = 5
    }

    public enum ForceMode
    {
        Force = 0,
        Impulse = 1
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11
    }

    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public enum Space
    {
        World = 0,
        Self = 1
    }

    public enum WrapMode
    {
        Loop = 2,
        Default = 0
    }
}
