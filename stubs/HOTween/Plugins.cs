// Stand-in for HOTween's Holoville.HOTween.Plugins namespace: src only has a using line for it, so one placeholder type makes it exist.
namespace Holoville.HOTween.Plugins
{
    internal static class NamespacePlaceholder
    {
    }
}
