/*
 * Contract for view models that initialize asynchronously and expose a flag reporting their
 * initialization state.
 */
using System.Threading.Tasks;

namespace PackageManager.GUI.ViewModels.Base
{
  internal interface IBaseViewModel
  {
    #region Methods
    Task InitializeViewModel();
    #endregion

    #region Properties
    bool IsViewModelInitialized { get; }
    #endregion
  }
}
