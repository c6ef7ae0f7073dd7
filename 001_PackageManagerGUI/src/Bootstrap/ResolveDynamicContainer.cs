/*
 * Lists the Transient registrations for the GUI: seven view model types registered by concrete
 * type, plus DisplayedVersionMapper registered under IVersionMapper.
 */
using PackageManager.GUI.ViewModels.CancelInstallation;
using PackageManager.GUI.ViewModels.ExeUninstallSeleciton;
using System.Collections.Generic;
using FenleVik.CoreHelpers.BootstrapCore;
using FenleVik.CoreHelpers.Enums;
using PackageManager.GUI.Services.VersionMapper;

namespace PackageManager.GUI.Bootstrap
{
  internal static class ResolveDynamicContainer
  {
    #region Functions
    /// <summary>
    /// Each call builds a new list, so a caller can change the result without affecting later
    /// calls; unlike ResolveConstantContainer, nothing is merged from the installer layer and no
    /// bootstrapper is needed.
    /// </summary>
    internal static IEnumerable<DynamicRegister> GetDynamicRegisters()
    {
      return new List<DynamicRegister>()
      {
        new DynamicRegister(ERegister.Transient, typeof(CancelInstallationViewModel)),
        new DynamicRegister(ERegister.Transient, typeof(ViewModels.InstallationSummary.InstallationSummaryViewModel)),
        new DynamicRegister(ERegister.Transient, typeof(ViewModels.InstallationCompleteSummary.InstallationCompleteSummaryViewModel)),
        new DynamicRegister(ERegister.Transient, typeof(ViewModels.ViewDetails.ViewDetailsViewModel)),
        new DynamicRegister(ERegister.Transient, typeof(ViewModels.Eula.EulaViewModel)),
        new DynamicRegister(ERegister.Transient, typeof(ViewModels.OpenedFenleVikProcesses.OpenedFenleVikProcessesViewModel)),
        new DynamicRegister(ERegister.Transient, typeof(ExeUninstallSelecitonViewModel)),
        new DynamicRegister(ERegister.Transient, typeof(DisplayedVersionMapper), typeof(IVersionMapper))
      };
    }
    #endregion
  }
}
