/*
 * Builds the list of Singleton type registrations for the GUI's container: the main window and the
 * workspace view models, followed by whatever the installer layer's resolver returns for the same
 * bootstrapper.
 */
using PackageManager.GUI.ViewModels.Workspace;
using PackageManager.GUI.ViewModels.PackageContainers;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using FenleVik.CoreHelpers.Enums;
using PackageManager.GUI.ViewModels.InstallationCommands;
using PackageManager.GUI.ViewModels.FeatureTree;
using PackageManager.GUI.ViewModels.DirectoriesPath;
using PackageManager.GUI.ViewModels.StatusBar;
using PackageManager.GUI.ViewModels.ProgressBar;
using FenleVik.CoreHelpers.BootstrapCore;

namespace PackageManager.GUI.Bootstrap
{
  internal static class ResolveConstantContainer
  {
    #region Functions
    /// <summary>
    /// The bootstrapper is used only to ask the installer resolver for its registrations; GUI
    /// entries always come first, so the result is ordered GUI first, then installer.
    /// </summary>
    public static IEnumerable<DynamicRegister> GetConstantRegisters(BootstrapperApplication bootstrapper)
    {
      // MainWindow is registered under the IMainWindow interface, while each view model is
      // registered by its concrete type only.
      List<DynamicRegister> dynamicRegisters = new List<DynamicRegister>
      {
        new DynamicRegister(ERegister.Singleton, typeof(MainWindow), typeof(IMainWindow)),
        new DynamicRegister(ERegister.Singleton, typeof(WorkspaceViewModel)),
        new DynamicRegister(ERegister.Singleton, typeof(FeatureTreeViewModel)),
        new DynamicRegister(ERegister.Singleton, typeof(PackageContainersViewModel)),
        new DynamicRegister(ERegister.Singleton, typeof(InstallationCommandsViewModel)),
        new DynamicRegister(ERegister.Singleton, typeof(DirectoriesPathViewModel)),
        new DynamicRegister(ERegister.Singleton, typeof(StatusBarViewModel)),
        new DynamicRegister(ERegister.Singleton, typeof(ProgressBarViewModel))
      };

      IEnumerable<DynamicRegister> installerRegisters = Installer.Bootstrap.ResolveConstantContainer.GetConstantRegisters(bootstrapper);
      // A null or empty installer result is skipped, so the method still returns the eight GUI
      // registrations.
      if (installerRegisters != null && installerRegisters.Any())
      {
        dynamicRegisters.AddRange(installerRegisters);
      }

      return dynamicRegisters;
    }
    #endregion
  }
}
