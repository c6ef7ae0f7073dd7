/*
 * Exposes the shared bundle's version as bindable text, read once at construction. A null version
 * becomes an empty string; otherwise the version's ToString result is shown.
 */
using PackageManager.GUI.ViewModels.Base;

namespace PackageManager.GUI.ViewModels.StatusBar
{
    class StatusBarViewModel : ConstantBaseViewModel
    {
        string bundleVersion;

        public StatusBarViewModel()
        {
            InitialClass();
        }

        public string BundleVersion
        {
            get { return bundleVersion; }
            set { bundleVersion = value; OnPropertyChanged(); }
        }

        private void InitialClass()
        {
            var bundleVer = Bundle.Version;

            if (bundleVer != null)
            {
                BundleVersion = bundleVer.ToString(); 
            }

            else
            {
                BundleVersion = string.Empty;
            }
        }
    }
}
