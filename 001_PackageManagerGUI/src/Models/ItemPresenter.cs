/*
 * Wraps one installer item type and its sub-items for binding in the GUI, and raises
 * property-change notifications through the SynchronizeDispatcher base. The constructor first
 * builds a fresh SubItems collection. It then sets ItemType, which also derives Name, records the
 * type's default selection and clears IsOuterSelection. Finally it wraps each ISubItem in a
 * SubItemPresenter, in input order.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using PackageManager.GUI.Helpers;
using PackageManager.Installer.Enums;
using PackageManager.Installer.Models;
using FenleVik.CoreHelpers.UI;

namespace PackageManager.GUI.Models
{
    internal class ItemPresenter : SynchronizeDispatcher
    {
        private string name;
        private ObservableCollection<SubItemPresenter> subItems;
        private EItem itemType;

        /// <summary>
        /// An empty subItems sequence yields an empty SubItems collection. Each element is wrapped
        /// once, so duplicates in the input appear as separate entries.
        /// </summary>
        public ItemPresenter(EItem itemType, IEnumerable<ISubItem> subItems)
        {
            SubItems = new ObservableCollection<SubItemPresenter>();
            ItemType = itemType;
            SelectedDefault = GetSelectedDefault(itemType);
            IsOuterSelection = false;
            foreach (var so in subItems)
            {
                SubItemPresenter s = new SubItemPresenter(so);
                SubItems.Add(s);
            }
        }


        public bool SelectedDefault { get; set; }
        public bool IsOuterSelection { get; set; }
        public EItem ItemType
        {
            get
            {
                return itemType;
            }
            set
            {
                itemType = value;
                // Setting ItemType always recomputes Name through UIHelper.ItemNameResolver, so
                // the shown name follows the type and a Name notification is raised as well.
                Name = UIHelper.ItemNameResolver(value);
            }
        }
        public bool IsSelected
        {
            get { return false; }
            set
            {
                OnPropertyChanged("IsSelected");
            }
        }
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                OnPropertyChanged("Name");
            }
        }
        public ObservableCollection<SubItemPresenter> SubItems
        {
            get { return subItems; }
            // Replacing the collection itself raises SubItems; adds and removes on the existing
            // collection are reported by ObservableCollection instead.
            set { subItems = value; OnPropertyChanged("SubItems"); }
        }

        /// <summary>
        /// Only PRIROVEXDriver, IVIComponentFactory and NILoVISA start selected; any type not listed
        /// defaults to unselected.
        /// </summary>
        private bool GetSelectedDefault(EItem eItem)
        {
            switch (eItem)
            {
                case EItem.PRIROVEXDriver:
                    return true;
                case EItem.Utility:
                    return false;
                case EItem.IVIComponentFactory:
                    return true;
                case EItem.IVIOptions:
                    return false;
                case EItem.IVINET:
                    return false;
                case EItem.NILoVISA:
                    return true;
                default:
                    return false;
            }
        }
    }
}
