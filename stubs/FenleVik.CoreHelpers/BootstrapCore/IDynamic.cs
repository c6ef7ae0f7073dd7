// Stand-in for FenleVik.CoreHelpers (the maker's helper library): marker of types that live in the
// dynamic (per connected device) container.
namespace FenleVik.CoreHelpers.BootstrapCore
{
    public interface IDynamic
    {
    }
}
