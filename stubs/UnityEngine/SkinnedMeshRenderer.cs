// Stand-in for UnityEngine.SkinnedMeshRenderer: a Renderer; holds enabled and materials, draws nothing.
using System;

namespace UnityEngine
{
    public class SkinnedMeshRenderer : Renderer
    {
    }
}
