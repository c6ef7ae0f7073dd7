// Stand-in for FenleVik.CoreHelpers (the maker's helper library): marker of types that live in the
// constant (whole program) container.
namespace FenleVik.CoreHelpers.BootstrapCore
{
    public interface IConstant
    {
    }
}
