/*
 * Declares an internal product-state enumeration whose only member is Unknown.
 */
namespace Core
{
    internal enum ProductState
    {
        Unknown
    }
}
