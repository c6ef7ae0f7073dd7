/*
 * AC protection view model that adds no members. Constructing it runs the base constructor, which
 * reads the shared product, interface and programming from Device.
 */
namespace VirtualControlPanel.GUI.ViewModels.AC.Protection
{
    #region Using \ UsingStatic Directive
    using VirtualControlPanel.GUI.ViewModels.AC.Base;
    #endregion

    internal class ProtectionViewModel : BaseACViewModel
    {
        #region Constructors
        public ProtectionViewModel()
        {
        }
        #endregion
    }
}
