// Stand-in for UnityEngine.AudioClip: a named sound asset with no samples.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}
