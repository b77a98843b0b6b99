// Stand-in for UnityEngine.Font: a named font asset with no glyphs.
using System;

namespace UnityEngine
{
    public class Font : Object
    {
    }
}
