// Stand-in for Prism.Services.Dialogs (Prism.Wpf): the callers import this namespace but use no member of
// it; this internal type only makes the namespace exist.
namespace Prism.Services.Dialogs
{
    internal static class NamespaceMarker
    {
    }
}
