/*
 * Holds a window message name and the numeric ID obtained by passing that name to
 * RegisterWindowMessage once, in the static field initializer.
 */
using FenleVik.WindowsHelpers;

namespace PackageManager.GUI.Helpers
{
  internal class WindowsMessaging
  {
    #region Const members
    public const string HWND_TO_FRONT_MSG = "PRIROVEX_PACKAGE_MANAGER_TO_FRONT";
    #endregion

    #region Read-only members
    public readonly static int WM_TO_FRONT_ID = NativeMethods.RegisterWindowMessage(HWND_TO_FRONT_MSG);
    #endregion
  }
}
