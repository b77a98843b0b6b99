// Stand-in for UnityEngine.TrailRenderer: a Renderer; holds enabled and materials, draws nothing.
using System;

namespace UnityEngine
{
    public class TrailRenderer : Renderer
    {
    }
}
