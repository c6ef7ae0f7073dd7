/*
 * Abstract tab view-model base that combines BaseTabViewModel with IConstant and adds no state or
 * behaviour of its own.
 */
using FenleVik.CoreHelpers.BootstrapCore;
using FenleVik.CoreHelpers.UI;
using FenleVik.WindowsHelpers.Attributes;
using VirtualControlPanel.CrossPlatform.Events;
using VirtualControlPanel.CrossPlatform.Events.EventAggregator;
using VirtualControlPanel.CrossPlatform.Events.EventAggregator.EventArgs;
using VirtualControlPanel.GUI.ViewModels.Base;

namespace VirtualControlPanel.GUI.ViewModels.Base
{
    // Implements [Constant] interface
    abstract class ConstantBaseViewModel : BaseTabViewModel, IConstant
    {
        /// <summary>
        /// Does no setup itself; the implicit base constructor call does all construction.
        /// </summary>
        public ConstantBaseViewModel() { }
    }
}
