/*
 * Lists, after a run, the items whose packages failed. The constructor resolves the bundle from
 * the container, asks its executor for the failed package types, and groups each item's supported
 * subitems that have a failed package under that item. The result is fixed at construction, and
 * the Cancel command only closes the window.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using PackageManager.GUI.Models;
using PackageManager.GUI.ViewModels.Base;
using PackageManager.Installer.Bundles;
using PackageManager.Installer.Enums;
using PackageManager.Installer.Models;
using FenleVik.CoreHelpers.BootstrapCore;
using FenleVik.WindowsHelpers;

namespace PackageManager.GUI.ViewModels.InstallationCompleteSummary
{
    class InstallationCompleteSummaryViewModel : SubWindowBaseVM
    {

        #region Constructor
        public InstallationCompleteSummaryViewModel()
        {
            IBundle bundle = ContainerManager.Resolve<Installer.Bundles.IBundle>();
            IEnumerable<EPackage> failedPackages = bundle.Executor.GetFailedPackages();
            IEnumerable<ItemPresenter> installFailedList = CreateFailedItemsList(bundle.Planner.FullItems.Values, failedPackages);

            // Either way FailedItems ends up non-null; with no failures it is an empty collection.
            if (installFailedList.Any())
            {
                FailedItems = new ObservableCollection<ItemPresenter>(installFailedList);
            }
            else
            {
                FailedItems = new ObservableCollection<ItemPresenter>();
            }
        }
        #endregion

        #region Properties
        private ObservableCollection<ItemPresenter> failedItems;

        public ObservableCollection<ItemPresenter> FailedItems
        {
            get { return failedItems; }
            // The setter raises no change notification; FailedItems is assigned only in the
            // constructor.
            set
            {
                failedItems = value;
            }
        }
        #endregion

        #region Button
        private ICommand cancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (cancelCommand == null)
                {
                    cancelCommand = new RelayCommand(CancelExecute);
                }
                return cancelCommand;
            }
        }
        private void CancelExecute(object e)
        {
            CloseWindow();
        }
        #endregion

        private IEnumerable<ItemPresenter> CreateFailedItemsList(IEnumerable<IItem> items, IEnumerable<EPackage> failedPackages)
        {
            List<ItemPresenter> presenters = new List<ItemPresenter>();
            foreach (IItem item in items)
            {
                List<ISubItem> psubitem = new List<ISubItem>();
                foreach (ISubItem subitem in item.SubItems)
                {
                    // A subitem is listed only if it is supported and its package type is among
                    // the failed ones. For example, an item with supported subitems of packages P1
                    // and P2 where only P1 failed shows one entry, and an item with no match is
                    // left out.
                    if (subitem.IsSupported == true && failedPackages.Contains(subitem.PackageType))
                    {
                        psubitem.Add(subitem);
                    }
                }
                if (psubitem.Any())
                {
                    presenters.Add(new ItemPresenter(item.ItemType, psubitem));
                }
            }
            return presenters;
        }
    }
}
