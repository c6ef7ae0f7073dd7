/*
 * Turns the bundle planner's full item set into the grouped list the feature tree binds to. Each
 * item keeps only its user-selectable subitems, and an item left with none is not shown. The list
 * is built once, in the constructor.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PackageManager.GUI.Models;
using PackageManager.GUI.ViewModels.Base;
using PackageManager.Installer.Models;
using FenleVik.CoreHelpers.UI;
using FenleVik.WindowsHelpers;

namespace PackageManager.GUI.ViewModels.FeatureTree
{
    class FeatureTreeViewModel : ConstantBaseViewModel
    {
        public FeatureTreeViewModel()
        {
            Items = CreateItems(Bundle.Planner.FullItems.Values);
        }

        private ObservableCollection<ItemPresenter> item;
        public ObservableCollection<ItemPresenter>Items
        {
            get
            {
                // Created on first read, so a binding that reads before any assignment gets an
                // empty collection rather than null.
                if (item == null)
                {
                    item = new ObservableCollection<ItemPresenter>();
                }
                return item;
            }

            set
            {
                item = value;
                OnPropertyChanged(@"Items");
            }
        }

        private ObservableCollection<ItemPresenter> CreateItems(IEnumerable<IItem> items)
        {
            ObservableCollection<ItemPresenter> presentr = new ObservableCollection<ItemPresenter>();
            {
                foreach (var item in items)
                {
                    List<ISubItem> subitems = new List<ISubItem>();
                    foreach (var subitem in item.SubItems)
                    {
                        if (subitem.Userable == true)
                        {
                            subitems.Add(subitem);
                        }
                    }
                    // Items whose subitems are all hidden from the user are dropped, so the tree
                    // never shows an empty group.
                    if (subitems.Any())
                    {
                        presentr.Add(new ItemPresenter(item.ItemType, subitems));
                    }
                }
                return presentr;
            }

        }
    }

}
