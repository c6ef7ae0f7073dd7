/*
 * Holds one process-wide static EItem, ViewType, that any code can read or set; it starts at
 * default(EItem).
 */
using PackageManager.Installer.Enums;

namespace PackageManager.GUI.Helpers
{
  internal static class ViewDetailsHelper
  {
    #region Constructor
    static ViewDetailsHelper() { }
    #endregion

    #region Properties
    public static EItem ViewType { get; set; }
    #endregion
  }
}
