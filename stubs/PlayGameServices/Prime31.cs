// Stand-in for the Prime31 namespace of the Prime31 plug-ins: src only has using lines for it, so one placeholder type makes it exist.
namespace Prime31
{
    internal static class NamespacePlaceholder
    {
    }
}
