/*
 * Shows what a planned run will change and lets the user accept it or cancel. The constructor
 * resolves the bundle, starts with three empty groups and fills them from the planner's full items
 * according to the bundle's mode: to-install and to-uninstall for Install or Modify, to-upgrade
 * for Upgrade, and nothing for any other mode. Column and link visibilities are computed from
 * those groups on each read. Accept sets InstallationAccepted and closes the window. Cancel opens
 * a confirmation child window and closes with InstallationAccepted false only when the user
 * confirms.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using MahApps.Metro.SimpleChildWindow;
using PackageManager.GUI.Models;
using PackageManager.GUI.ViewModels.Base;
using PackageManager.GUI.Views.CancelInstallation;
using PackageManager.Installer.Bundles;
using PackageManager.Installer.Enums;
using PackageManager.Installer.Models;
using FenleVik.CoreHelpers.BootstrapCore;
using FenleVik.WindowsHelpers;


namespace PackageManager.GUI.ViewModels.InstallationSummary
{
    class InstallationSummaryViewModel : SubWindowBaseVM
    {
        #region Members
        /// <summary>
        /// True while the cancel confirmation child window is shown; it is read and written under
        /// IsCancelOpenedMutex so that repeated Cancel clicks open a single dialog.
        /// </summary>
        private bool IsCancelOpened = false;
        private Mutex isCancelOpenedMutex = null;
        private ObservableCollection<ItemPresenter> toUpgrade = null;
        private ObservableCollection<ItemPresenter> toUninstalled = null;
        private ObservableCollection<ItemPresenter> toInstalled = null;
        private Visibility upgradeColumnVisibility = Visibility.Collapsed;
        private Visibility nIVisaURLVisibility = Visibility.Collapsed;
        #endregion

        #region Constructor
        public InstallationSummaryViewModel()
        {
            IBundle bundle = ContainerManager.Resolve<Installer.Bundles.IBundle>();
            EActionMode modeType = bundle.Mode;
            // Must run first: the three groups start empty, so IsEmpty and the visibility getters
            // never see null, and a group stays empty when its list is empty or the mode does not
            // fill it.
            InitialClassCommonMode();
            IsCancelOpened = false;

            if (modeType == EActionMode.Install || modeType == EActionMode.Modify)
            {
                IEnumerable<ItemPresenter> installList = CreateInstallList(bundle.Planner.FullItems.Values);
                if (installList.Any())
                {
                    // Wrapped in a new collection only when non-empty; otherwise the empty
                    // collection from InitialClassCommonMode stays.
                    ToInstall = new ObservableCollection<ItemPresenter>(installList);
                }
                IEnumerable<ItemPresenter> uninstallList = CreateUninstallList(bundle.Planner.FullItems.Values);
                if (uninstallList.Any())
                {
                    ToUninstall = new ObservableCollection<ItemPresenter>(uninstallList);
                }
            }
            else if (modeType == EActionMode.Upgrade)
            {
                IEnumerable<ItemPresenter> upgradeList = CreateUpgradeList(bundle.Planner.FullItems.Values);
                if (upgradeList.Any())
                {
                    ToUpgrade = new ObservableCollection<ItemPresenter>(upgradeList);
                }
            }
        }

        /// <summary>
        /// True when all three groups are empty, for example in any mode other than Install, Modify
        /// or Upgrade, or when the plan leaves nothing to show.
        /// </summary>
        public bool IsEmpty()
        {
            return !ToInstall.Any() && !ToUninstall.Any() && !ToUpgrade.Any();
        }

        private IEnumerable<ItemPresenter> CreateUninstallList(IEnumerable<IItem> items)
        {
            List<ItemPresenter> presenters = new List<ItemPresenter>();
            foreach (IItem item in items)
            {
                List<ISubItem> psubitem = new List<ISubItem>();
                foreach (ISubItem subitem in item.SubItems)
                {
                    // Uninstall picks user-selectable, supported subitems that are installed but
                    // no longer requested. Example: for an item with A requested and not installed
                    // and B installed and not requested, the item lands in the install list with A
                    // and here with B.
                    if (subitem.Userable == true && subitem.IsSupported == true && subitem.Requested == false && subitem.Installed == true)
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
        private IEnumerable<ItemPresenter> CreateInstallList(IEnumerable<IItem> items)
        {
            List<ItemPresenter> presenters = new List<ItemPresenter>();
            foreach (IItem item in items)
            {
                List<ISubItem> psubitem = new List<ISubItem>();
                foreach (ISubItem subitem in item.SubItems)
                {
                    // The mirror of the uninstall test: requested but not yet installed.
                    if (subitem.Userable == true && subitem.IsSupported == true && subitem.Requested == true && subitem.Installed == false)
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

        private IEnumerable<ItemPresenter> CreateUpgradeList(IEnumerable<IItem> items)
        {
            List<ItemPresenter> presenters = new List<ItemPresenter>();
            foreach (IItem item in items)
            {
                List<ISubItem> psubitem = new List<ISubItem>();
                foreach (ISubItem subitem in item.SubItems)
                {
                    // Upgrade picks subitems that have a related package and are not installed;
                    // Requested is not checked here.
                    if (subitem.Userable == true && subitem.IsSupported == true && subitem.HasRelated == true &&  subitem.Installed == false)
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
        #endregion

        #region private
        private void InitialClassCommonMode()
        {
            ToInstall = new ObservableCollection<ItemPresenter>();
            ToUninstall = new ObservableCollection<ItemPresenter>();
            ToUpgrade = new ObservableCollection<ItemPresenter>();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Defaults to false, so the window reads as not accepted unless AcceptExecute ran.
        /// </summary>
        public bool InstallationAccepted { get; set; }

        /// <summary>
        /// Created on first use; the constructor never touches it, so the first Cancel click
        /// creates it.
        /// </summary>
        private Mutex IsCancelOpenedMutex
        {
            get
            {
                if (isCancelOpenedMutex == null)
                {
                    isCancelOpenedMutex = new Mutex();
                }
                return isCancelOpenedMutex;
            }
        }

        public ObservableCollection<ItemPresenter> ToUpgrade
        {
            get { return toUpgrade; }
            // None of the group setters raise change notification; the groups are assigned only in
            // the constructor and in InitialClassCommonMode.
            set
            {
                toUpgrade = value;
            }
        }

        public ObservableCollection<ItemPresenter> ToUninstall
        {
            get { return toUninstalled; }

            set
            {
                toUninstalled = value;
            }
        }

        public ObservableCollection<ItemPresenter> ToInstall
        {
            get { return toInstalled; }
            set
            {
                toInstalled = value;
            }
        }

        /// <summary>
        /// Visible when the group has at least one item; the value is computed on each read and is
        /// never raised as changed.
        /// </summary>
        public Visibility InstalledColumnVisibility
        {
            get
            {
                if (ToInstall.Count() > 0)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }
        public Visibility UninstalledColumnVisibility
        {
            get
            {
                if (ToUninstall.Count() > 0)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }
        public Visibility UpgradeColumnVisibility
        {
            get 
            {
                if (ToUpgrade.Count() > 0)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        public Visibility NIVisaURLVisibility
        {
            get
            {
                // The link is shown only when a to-install group has item type NI_Visa; an NI_Visa
                // item that is being uninstalled or upgraded does not show it.
                if (ToInstall.Any(item => { return item.ItemType == EItem.NI_Visa; }))
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }
        public string NIVisaURL
        {
            get
            {
                return @"https://www.ni.com/en-il/support/downloads/drivers/download.ni-visa.html";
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

        /// <summary>
        /// A click while the confirmation window is open does nothing. Otherwise the flag is set,
        /// the child window is awaited, and the summary closes as not accepted if the window's view
        /// model reports IsUserCancel. The flag is cleared after the window returns, either way.
        /// </summary>
        private async void CancelExecute(object e)
        {
            IsCancelOpenedMutex.WaitOne();
            bool IsCancelWindowOpen = IsCancelOpened;
            IsCancelOpenedMutex.ReleaseMutex();
            if (!IsCancelWindowOpen)
            {
                IsCancelOpenedMutex.WaitOne();
                IsCancelOpened = true;
                IsCancelOpenedMutex.ReleaseMutex();
                var eulaWindow = new CancelInstallationView();
                await System.Windows.Application.Current.MainWindow.ShowChildWindowAsync(eulaWindow, MahApps.Metro.SimpleChildWindow.ChildWindowManager.OverlayFillBehavior.FullWindow);
                if ((eulaWindow.DataContext as CancelInstallation.CancelInstallationViewModel).IsUserCancel)
                {
                    InstallationAccepted = false;
                    CloseWindow();
                }
                IsCancelOpenedMutex.WaitOne();
                IsCancelOpened = false;
                IsCancelOpenedMutex.ReleaseMutex();
            }
        }

        private ICommand acceptCommand;
        public ICommand AcceptCommand
        {
            get
            {
                if (acceptCommand == null)
                {
                    acceptCommand = new RelayCommand(AcceptExecute);
                }
                return acceptCommand;
            }
        }
        private void AcceptExecute(object e)
        {
            // Set before closing so the value is in place when the window closes.
            InstallationAccepted = true;
            CloseWindow();
        }

        private ICommand openNIVisaURLCommand;
        public ICommand OpenNIVisaURLCommand
        {
            get
            {
                if (openNIVisaURLCommand == null)
                {
                    openNIVisaURLCommand = new RelayCommand(OpenNIVisaURLExecute);
                }
                return openNIVisaURLCommand;
            }
        }
        private void OpenNIVisaURLExecute(object e)
        {
            // Any failure to start the link is swallowed, leaving the dialog as it was.
            try
            {
                Process.Start(NIVisaURL);
            }
            catch (System.Exception)
            {
            }
        }
        #endregion
    }
}
