/*
 * Builds the rows and title for a details sub-window about one installable item. The constructor
 * reads the selected item type, resolves the bundle from the container and finds that item in the
 * planner. It collects the distinct package types of the item's sub-items and looks each one up in
 * the detector. Each package becomes a row holding its type, state, available version and
 * installed version, with both versions supplied by the injected mapper. The close command only
 * closes the window.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;

using PackageManager.GUI.Helpers;
using PackageManager.GUI.Models;
using PackageManager.GUI.Services.VersionMapper;
using PackageManager.GUI.ViewModels.Base;

using PackageManager.Installer.Bundles;
using PackageManager.Installer.Detectors;
using PackageManager.Installer.Enums;
using PackageManager.Installer.Models;
using PackageManager.Installer.PackageContainers;

using FenleVik.CoreHelpers;
using FenleVik.WindowsHelpers;

namespace PackageManager.GUI.ViewModels.ViewDetails
{
    internal class ViewDetailsViewModel : SubWindowBaseVM
    {
        #region Injected properties

        /// <summary>
        /// Supplies the available and installed version values for every row built in
        /// CreateDetailModel.
        /// </summary>
        private readonly IVersionMapper VersionMapper;

        #endregion Injected properties

        #region Private Constants

        private const string TitleSuffix = " Details";

        #endregion Private Constants

        #region Private properties

        private string title;

        private ObservableCollection<ViewDetailModel> details;

        private ICommand closeCommand;

        #endregion Private properties

        #region Public properties

        public string Title
        {
            get => title;
            set
            {
                title = value;
                OnPropertyChanged(nameof(Title));
            }
        }

        public ObservableCollection<ViewDetailModel> Details
        {
            get => details;
            set
            {
                details = value;
                OnPropertyChanged(nameof(Details));
            }
        }

        /// <summary>
        /// Created on first read and then reused, so every binding gets the same command instance.
        /// </summary>
        public ICommand CloseCommand
        {
            get
            {
                if (closeCommand == null)
                {
                    closeCommand = new RelayCommand(CloseExecute);
                }

                return closeCommand;
            }
        }

        #endregion Public properties

        #region Constructors

        public ViewDetailsViewModel(IVersionMapper versionMapper)
        {
            VersionMapper = versionMapper;

            // Read only once, so the helper must hold the wanted item type before this view model
            // is built. Later changes do not refresh the table.
            EItem itemType = ViewDetailsHelper.ViewType;
            var bundle = FenleVik.CoreHelpers.BootstrapCore.ContainerManager.Resolve<IBundle>();
            // The dictionary indexer throws if the planner has no entry for this item type.
            IEnumerable<EPackage> itemPackageTypes = GetItemPackageTypes(bundle.Planner.FullItems[itemType]);
            IEnumerable<ViewDetailModel> tableDetails = CreateDetails(itemPackageTypes, bundle.Detector);

            Details = new ObservableCollection<ViewDetailModel>(tableDetails);
            Title = GetTitle(itemType);
        }

        #endregion Constructors

        #region Button Delegates

        private void CloseExecute(object e)
        {
            CloseWindow();
        }

        #endregion Button Delegates

        #region Private Helpers

        /// <summary>
        /// Sub-items with package types A, B, A give the keys A, B, so each package type yields one
        /// row even when several sub-items share it.
        /// </summary>
        private static IEnumerable<EPackage> GetItemPackageTypes(IItem item)
        {
            // Use a dictionary to emulate a HashSet with ordering
            var packageTypes = new Dictionary<EPackage, bool>();
            foreach (ISubItem subItem in item.SubItems)
            {
                EPackage packageType = subItem.PackageType;
                if (!packageTypes.ContainsKey(packageType))
                {
                    packageTypes.Add(packageType, true);
                }
            }

            return packageTypes.Keys;
        }

        private ViewDetailModel CreateDetailModel(IAvailablePackage availablePackage)
        {
            return new ViewDetailModel(
                availablePackage.Type,
                availablePackage.State,
                VersionMapper.GetAvailableVersion(availablePackage),
                VersionMapper.GetInstalledVersion(availablePackage));
        }

        private IEnumerable<ViewDetailModel> CreateDetails(
            IEnumerable<EPackage> packageTypes, IDetector detector)
        {
            var details = new List<ViewDetailModel>();
            foreach (EPackage packageType in packageTypes)
            {
                // Throws KeyNotFoundException if the detector has no entry for a package type that
                // the item references.
                IAvailablePackage availablePackage = detector.AvailablePackagesDict[packageType];
                details.Add(CreateDetailModel(availablePackage));
            }

            return details;
        }

        /// <summary>
        /// A resolved name N gives the title "N Details".
        /// </summary>
        private static string GetTitle(EItem itemType)
        {
            return UIHelper.ItemNameResolver(itemType) + TitleSuffix;
        }

        #endregion Private Helpers
    }
}
