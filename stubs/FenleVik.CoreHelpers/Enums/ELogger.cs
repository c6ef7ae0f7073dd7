// Stand-in for FenleVik.CoreHelpers (the maker's helper library): logger options, members as the
// callers use them. An option is switched on by a program argument of the same name.
namespace FenleVik.CoreHelpers.Enums
{
    public enum ELogger
    {
        File,
        Log2File,
        Operation,
        AutoDetection,
        NORM_LOG_COMM,
        EtherCAT
    }
}
