/*
 * Builds the grouped package list that the view binds to. One wrapper model is created for each
 * entry in the planner's full item map, and each wrapper's details event is routed back to this
 * class. The wrappers are exposed through a collection view grouped by their Section value. When a
 * wrapper raises its details event, the chosen item is stored on the helper's ViewType before a
 * details child window is created over the main window.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using MahApps.Metro.Controls;
using MahApps.Metro.SimpleChildWindow;
using PackageManager.GUI.Events;
using PackageManager.GUI.Helpers;
using PackageManager.GUI.Models;
using PackageManager.GUI.ViewModels.Base;
using PackageManager.GUI.Views.ViewDetails;
using PackageManager.Installer.Models;
using FenleVik.CoreHelpers.UI;

namespace PackageManager.GUI.ViewModels.PackageContainers
{
    class PackageContainersViewModel : ConstantBaseViewModel
    {
        ListCollectionView displayPackages;
        ObservableCollection<PackageModel> packages;

        public PackageContainersViewModel()
        {
            InitializeClass();
        }

        public ListCollectionView DisplayPackages
        {
            get { return displayPackages; }
            set { displayPackages = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Created lazily on first access. The collection view built later wraps this same
        /// instance, so items added afterwards would also appear through the view.
        /// </summary>
        private ObservableCollection<PackageModel> Packages => packages ?? (packages = new ObservableCollection<PackageModel>());

        private void InitializeClass()
        {
            foreach (IItem planner in Bundle.Planner.FullItems.Values)
            {
                PackageModel packageItem = new PackageModel(planner);
                packageItem.DisplayItemDetailsEvent += Package_DisplayItemDetailsEvent;
                Packages.Add(packageItem);
            }

            ListCollectionView lcv = new ListCollectionView(Packages);
            // Items that share a Section value are shown together under one group.
            lcv.GroupDescriptions.Add(new PropertyGroupDescription(nameof(PackageModel.Section)));
            DisplayPackages = lcv;
        }

        /// <summary>
        /// Attached to every package model. ViewType is assigned before the window is constructed,
        /// so the selection is already set when the details view is built.
        /// </summary>
        private void Package_DisplayItemDetailsEvent(object sender, DisplayItemDetailsEventArgs e)
        {
            ViewDetailsHelper.ViewType = e.Item;
            OpenViewDetailsView();
        }

        /// <summary>
        /// This is async void and is started from an event handler, so the handler returns without
        /// waiting for the child window to close.
        /// </summary>
        private async void OpenViewDetailsView()
        {
            ViewDetailsView itemDetails = new ViewDetailsView();
            await ChildWindowManager.ShowChildWindowAsync((Control)Application.Current.MainWindow, itemDetails, ChildWindowManager.OverlayFillBehavior.FullWindow);
        }
    }
}
