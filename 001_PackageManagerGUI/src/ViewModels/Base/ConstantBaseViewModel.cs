/*
 * Adds the IConstant interface to BaseViewModel and no behavior of its own.
 */
using FenleVik.CoreHelpers.BootstrapCore;

namespace PackageManager.GUI.ViewModels.Base
{
    internal class ConstantBaseViewModel : BaseViewModel, IConstant
    {
        /* --- constructors --- */
        public ConstantBaseViewModel()
                : base()
        {

        }
        /* --- constructors --- */
    }
}
