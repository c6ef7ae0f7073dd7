/*
 * View models provide validation, change notification, async initialization and an initialized
 * flag.
 */
using System.ComponentModel;
using System.Threading.Tasks;

namespace VirtualControlPanel.GUI.ViewModels.Base;

internal interface IBaseViewModel : IDataErrorInfo, INotifyPropertyChanged
{
    Task InitializeViewModel();

    bool IsViewModelInitialized { get; }
}
