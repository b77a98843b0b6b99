// Stand-in for UnityEngine.MeshRenderer: a Renderer; holds enabled and materials, draws nothing.
using System;

namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }
}
