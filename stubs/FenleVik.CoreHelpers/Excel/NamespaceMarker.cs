// Stand-in for FenleVik.CoreHelpers (the maker's helper library): the callers import this
// namespace but use no member of it; this internal type only makes the namespace exist.
namespace FenleVik.CoreHelpers.Excel
{
    internal static class NamespaceMarker
    {
    }
}
