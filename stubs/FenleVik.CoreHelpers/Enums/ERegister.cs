// Stand-in for FenleVik.CoreHelpers (the maker's helper library): container registration kinds,
// members as the callers use them.
namespace FenleVik.CoreHelpers.Enums
{
    public enum ERegister
    {
        /// <summary>One shared instance, found by its interface and by its own type.</summary>
        WithKey,
        /// <summary>One shared instance, found by its interface only (its own type when it has none).</summary>
        WithoutKey,
        /// <summary>A new instance on every resolve, as a plain Unity type registration.</summary>
        Unity,
        /// <summary>One shared instance, found by its interface (its own type when it has none).</summary>
        Singleton,
        /// <summary>A new instance on every resolve.</summary>
        Transient,
        /// <summary>An object built by the caller, handed out as it is.</summary>
        Instance
    }
}
