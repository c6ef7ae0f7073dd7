/*
 * Holds three application name strings as public static fields; they are neither const nor
 * readonly, so any code can overwrite them at runtime.
 */
namespace PackageManager.GUI.Helpers
{
  internal static class NameResolver
  {
    #region Members
    public static string PRIROVEXApplicationNme = "Virtual Control Panel";
    public static string PRIROVEXApplicationMainWindowName = "PRIROVEX-Lambda";
    public static string VCPExecutableFileName = "Virtual Control Panel.exe";
    #endregion
  }
}
