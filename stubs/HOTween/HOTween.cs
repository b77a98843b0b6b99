// Stand-in for HOTween's Holoville.HOTween namespace: src only has a using line for it, so one placeholder type makes it exist.
namespace Holoville.HOTween
{
    internal static class NamespacePlaceholder
    {
    }
}
