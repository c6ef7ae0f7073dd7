// Stand-in for Prism.Mvvm (Prism.Core): the callers import this namespace but use no member of
// it; this internal type only makes the namespace exist.
namespace Prism.Mvvm
{
    internal static class NamespaceMarker
    {
    }
}
