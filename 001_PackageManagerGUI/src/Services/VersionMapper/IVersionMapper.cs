/*
 * Contract that turns an available package into two version strings, one for the available version
 * and one for the installed version.
 */
using PackageManager.Installer.PackageContainers;

namespace PackageManager.GUI.Services.VersionMapper
{
  internal interface IVersionMapper
  {
    #region Methods
    string GetAvailableVersion(IAvailablePackage availablePackage);

    string GetInstalledVersion(IAvailablePackage availablePackage);
    #endregion
  }
}
