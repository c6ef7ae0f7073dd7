/*
 * Adapts installer items and their sub items into bindable view models for the package list.
 * PackageModel wraps one item and derives its title, description, icon and section from the item
 * type once, at construction. It reads selection and installed state live from the item: user
 * toggles reach the item as request events, and the item's state-changed event raises property
 * notifications back to the view. SubItemPresenter does the same for one sub item and adds a
 * checkbox that is gated by support, plus a pair of mutually exclusive installed and uninstalled
 * icons. Neither class stores selection itself, so the view shows whatever the wrapped object
 * records after it handles a request.
 */
using MahApps.Metro.IconPacks;
using PackageManager.Installer.Enums;
using PackageManager.Installer.Models;
using System;
using System.Windows;

namespace PackageManager.GUI.Models
{
    /// <summary>
    /// View model for one installable item. Each text and icon is chosen by a switch on the item
    /// type, and a type not listed in the switches leaves all four as null.
    /// </summary>
    class PackageModel: FenleVik.CoreHelpers.UI.SynchronizeDispatcher
    {
        private const string InstalledTitle = "Installed";
        private const string PartiallyInstalledTitle = "Partially Installed";
        private const string UninstallTitle = "Will Be Uninstalled";
        private const string UpgardeTitle = "Will Be Upgarded";

        /// <summary>
        /// GetIcon applies both dimensions to whichever icon it returns, so each list entry gets a
        /// 40 by 40 icon.
        /// </summary>
        private const int IconWidth = 40;
        private const int IconHeight = 40;

        private const string VirtualControlPanelDescription = "Program your power supply remotely from a PC using a Graphical User Interface " +
                                                              "(GUI).";
        private const string LabViewDriversDescription = "Program your power supply using the LabVIEW development environment.";
        private const string USBDriversDescription = "Enable communication between your PC and a power supply via a USB communication interface.";
        private const string IVIDriversDescription = "Enable communication between your PC and a power supply using IVI drivers.";
        private const string EtherCATFilesDescription = "Configure how data is shared using EtherCAT Slave Information (ESI) files.";
        private const string GuidesDescription = "Find all relevant documentation for the installed applications.";

        private const string VirtualControlPanelTitle = "Virtual Control Panel";
        private const string LabViewDriversTitle = "LabVIEW Drivers";
        private const string USBDriversTitle = "USB Drivers";
        private const string IVIDriversTitle = "IVI Drivers";
        private const string EtherCATFilesTitle = "EtherCAT Files";
        private const string GuidesTitle = "User Guides";

        private const string GUISection = "Virtual Control Panel";
        private const string DriversSection = "Drivers";
        private const string DocumentationSection = "Documentation";

        /// <summary>
        /// These are instance fields, so each PackageModel builds its own six icon objects and
        /// shares none with other instances. Only the one that matches the item type is ever handed
        /// out.
        /// </summary>
        private readonly PackIconBase VirtualControlPanelIcon = new PackIconFontAwesome()
        {
            Kind = MahApps.Metro.IconPacks.PackIconFontAwesomeKind.ListUlSolid,
        };

        private readonly PackIconBase LabViewDriversIcon = new PackIconFileIcons()
        { 
            Kind = PackIconFileIconsKind.LabviewVisualStudioCode,
        };

        private readonly PackIconBase USBDriversIcon = new PackIconModern()
        {
            Kind = PackIconModernKind.IndustryUsb,
        };

        private readonly PackIconBase IVIDriversIcon = new PackIconMaterial()
        {
            Kind = PackIconMaterialKind.PowerSocketUk,
        };

        private readonly PackIconBase EtherCATFilesIcon = new PackIconFontAwesome()
        {
            Kind = PackIconFontAwesomeKind.FileAltSolid,
        };

        private readonly PackIconBase GuidesIcon = new PackIconRemixIcon()
        { 
            Kind = PackIconRemixIconKind.FileListOutlined,
        };

        public PackageModel(IItem item)
        {
            // Item must be assigned first, because Type reads Item.ItemType and the four lookups
            // below all go through Type.
            Item = item;
            Title = GetTitle(Type);
            Description = GetDescription(Type);
            Icon = GetIcon(Type);
            Section = GetSection(Type);
            // The two subscriptions link both directions: state changes the item reports raise
            // notifications here, and requests raised here reach the item's handler.
            item.ItemStateChangedEvent += Item_ItemStateChangedEvent;
            UserRequestItemStateEvent += item.FireOnUserRequestedItemStateEvent;
        }
        
        /// <summary>
        /// Read through to the wrapped item on each access rather than cached.
        /// </summary>
        public EItem Type => Item.ItemType;

        /// <summary>
        /// Wrapped installer item, set once in the constructor and read by Type, IsSelected and
        /// DisplayState on every access.
        /// </summary>
        private IItem Item;

        //Command
        private System.Windows.Input.ICommand flipStateCommand;
        /// <summary>
        /// Created on first read and cached, so later reads return the same command instance.
        /// </summary>
        public System.Windows.Input.ICommand FlipStateCommand
        {
            get
            {
                if (flipStateCommand == null)
                    flipStateCommand = new FenleVik.WindowsHelpers.RelayCommand(FlipStateExecute);
                return flipStateCommand;
            }
        }

        /// <summary>
        /// Reads the item's current request flag and assigns its negation, which sends a request
        /// instead of changing any local state. The command parameter is ignored.
        /// </summary>
        private void FlipStateExecute(Object e)
        {
            IsSelected = !IsSelected;
        }
        
  
        private string section;
        /// <summary>
        /// Section, Icon, Title and Description are plain notifying properties that the constructor
        /// sets once; nothing in this class changes them afterwards.
        /// </summary>
        public string Section
        {
            get { return section; }
            set
            {
                section = value;
                OnPropertyChanged(nameof(Section));
            }
        }


        private PackIconBase icon;
        public PackIconBase Icon
        {
            get { return icon; }
            set
            {
                icon = value;
                OnPropertyChanged(nameof(Icon));
            }
        }


        private string title;
        public string Title
        {
            get { return title; }
            set
            {
                title = value;
                OnPropertyChanged(nameof(Title));
            }
        }


        private string description;
        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                OnPropertyChanged(nameof(Description));
            }
        }


        /// <summary>
        /// Has no backing field: the getter reports the item's Requested flag, and the setter only
        /// passes the assigned value to the item through the request event.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return Item.Requested;
            }
            set
            {
                // The request handlers run synchronously inside the invoke below. DisplayState is
                // therefore announced after they have run, so the view rereads the label from the
                // item's updated state.
                OnPropertyChanged(nameof(IsSelected));
                OnUserRequestItemStateEvent(new Installer.Events.UserRequestItemStateEventArgs(value));
                OnPropertyChanged(nameof(DisplayState));
            }
        }


        /// <summary>
        /// Computed on every read from the item's installed state and the current selection;
        /// UpdateDisplayState holds the mapping.
        /// </summary>
        public string DisplayState => UpdateDisplayState(Item.ItemInstalledState, IsSelected);
        

        private System.Windows.Input.ICommand viewDetailsCommand;
        /// <summary>
        /// Created lazily and cached, the same way as FlipStateCommand.
        /// </summary>
        public System.Windows.Input.ICommand ViewDetailsCommand
        {
            get
            {
                if (viewDetailsCommand == null)
                    viewDetailsCommand = new FenleVik.WindowsHelpers.RelayCommand(ViewDetailsExecute);
                return viewDetailsCommand;
            }
        }

        /// <summary>
        /// Raises the details request with this item's type. With no subscriber, the
        /// null-conditional call does nothing, and the command parameter is ignored.
        /// </summary>
        private void ViewDetailsExecute(Object e)
        {
            DisplayItemDetailsEvent?.Invoke(this, new Events.DisplayItemDetailsEventArgs(Type));
        }
        

        #region Private Members

        /// <summary>
        /// Maps installed state and selection to a label. A selected item keeps the label for its
        /// state, and deselecting any of the three listed states gives the uninstall label. For
        /// example, Installed and selected gives "Installed", ShouldUpgraded and selected gives
        /// "Will Be Upgarded", and PartiallyInstalled and not selected gives "Will Be Uninstalled".
        /// Any other installed state returns string.Empty whatever the selection.
        /// </summary>
        private static string UpdateDisplayState(EItemInstalledState itemInstalledState, bool isSelected)
        {
            switch(itemInstalledState)
            {
                case EItemInstalledState.Installed:
                    {
                        return isSelected ? InstalledTitle : UninstallTitle;
                    }
                case EItemInstalledState.PartiallyInstalled:
                    {
                        return isSelected ? PartiallyInstalledTitle : UninstallTitle;
                    }
                case EItemInstalledState.ShouldUpgraded:
                    {
                        return isSelected ? UpgardeTitle : UninstallTitle;
                    }
                default:
                    {
                        return string.Empty;
                    }
            }
        }

        /// <summary>
        /// Returns the fixed description text for the item type, or null for a type not listed.
        /// </summary>
        private string GetDescription(EItem item)
        {
            switch (item)
            {
                case EItem.VirtualControlPanel:
                    {
                        return VirtualControlPanelDescription;
                    }
                case EItem.LabViewDrivers:
                    {
                        return LabViewDriversDescription;
                    }
                case EItem.USBDrivers:
                    {
                        return USBDriversDescription;
                    }
                case EItem.IVIDrivers:
                    {
                        return IVIDriversDescription;
                    }
                case EItem.EtherCATFiles:
                    {
                        return EtherCATFilesDescription;
                    }
                case EItem.Guides:
                    {
                        return GuidesDescription;
                    }
                default:
                    {
                        return null;
                    }
            }
        }

        /// <summary>
        /// Returns the fixed display title for the item type, or null for a type not listed.
        /// </summary>
        private string GetTitle(EItem item)
        {
            switch (item)
            {
                case EItem.VirtualControlPanel:
                    {
                        return VirtualControlPanelTitle;
                    }
                case EItem.LabViewDrivers:
                    {
                        return LabViewDriversTitle;
                    }
                case EItem.USBDrivers:
                    {
                        return USBDriversTitle;
                    }
                case EItem.IVIDrivers:
                    {
                        return IVIDriversTitle;
                    }
                case EItem.EtherCATFiles:
                    {
                        return EtherCATFilesTitle;
                    }
                case EItem.Guides:
                    {
                        return GuidesTitle;
                    }
                default:
                    {
                        return null;
                    }
            }
        }


        /// <summary>
        /// Hands out the matching icon field itself, after setting its size, so repeated calls on
        /// one instance return the same object. A type not listed returns null.
        /// </summary>
        private PackIconBase GetIcon(EItem item)
        {
            switch (item)
            {
                case EItem.VirtualControlPanel:
                    {
                        var icon = VirtualControlPanelIcon;
                        icon.Width = IconWidth;
                        icon.Height = IconHeight;
                        return icon;
                    }
                case EItem.LabViewDrivers:
                    {
                        var icon = LabViewDriversIcon;
                        icon.Width = IconWidth;
                        icon.Height = IconHeight;
                        return icon;
                    }
                case EItem.USBDrivers:
                    {
                        var icon = USBDriversIcon;
                        icon.Width = IconWidth;
                        icon.Height = IconHeight;
                        return icon;
                    }
                case EItem.IVIDrivers:
                    {
                        var icon = IVIDriversIcon;
                        icon.Width = IconWidth;
                        icon.Height = IconHeight;
                        return icon;
                    }
                case EItem.EtherCATFiles:
                    {
                        var icon = EtherCATFilesIcon;
                        icon.Width = IconWidth;
                        icon.Height = IconHeight;
                        return icon;
                    }
                case EItem.Guides:
                    {
                        var icon = GuidesIcon;
                        icon.Width = IconWidth;
                        icon.Height = IconHeight;
                        return icon;
                    }
                default:
                    {
                        return null;
                    }
            }
        }


        /// <summary>
        /// Sorts types into three sections: VirtualControlPanel alone under GUISection, the three
        /// driver types under Drivers, and EtherCATFiles and Guides under Documentation. Any other
        /// type gives null.
        /// </summary>
        private string GetSection(EItem item)
        {
            switch (item)
            {
                case EItem.VirtualControlPanel:
                    {
                        return GUISection;
                    }
                case EItem.LabViewDrivers:
                    {
                        return DriversSection;
                    }
                case EItem.USBDrivers:
                    {
                        return DriversSection;
                    }
                case EItem.IVIDrivers:
                    {
                        return DriversSection;
                    }
                case EItem.EtherCATFiles:
                    {
                        return DocumentationSection;
                    }
                case EItem.Guides:
                    {
                        return DocumentationSection;
                    }
                default:
                    {
                        return null;
                    }
            }
        }

        /// <summary>
        /// Selection and DisplayState are both refreshed here, since either may follow a state
        /// change made outside the view.
        /// </summary>
        private void Item_ItemStateChangedEvent(Installer.Events.ItemStateChangedEventArgs e)
        {
            OnPropertyChanged(nameof(IsSelected));
            OnPropertyChanged(nameof(DisplayState));
        }
        #endregion


        #region On Events

        /// <summary>
        /// A private event, so only this class can subscribe to it; the constructor's single
        /// subscription is the wrapped item's request handler. The virtual raiser lets a subclass
        /// step in before requests are sent.
        /// </summary>
        private event Installer.Events.UserRequestItemStateEventHandler UserRequestItemStateEvent;
        protected virtual void OnUserRequestItemStateEvent(Installer.Events.UserRequestItemStateEventArgs e)
        {
            UserRequestItemStateEvent?.Invoke(e);
        }

        /// <summary>
        /// Raised only from ViewDetailsExecute, carrying the item type.
        /// </summary>
        public event Events.DisplayItemDetailsEventHandler DisplayItemDetailsEvent;

        #endregion
    }

    /// <summary>
    /// View model for one sub item, shown as a checkbox row with installed and uninstalled markers.
    /// It keeps no check state of its own and rereads the sub item whenever that item reports a
    /// change.
    /// </summary>
    class SubItemPresenter: FenleVik.CoreHelpers.UI.SynchronizeDispatcher
    {
        #region Events

        /// <summary>
        /// Linked in the constructor to the sub item's request handler, so raising this event
        /// delivers the check request straight to the sub item.
        /// </summary>
        private event Installer.Events.UserRequestSubItemStateEventHandler UserRequestSubItemStateEvent;
        protected virtual void FireOnUserRequestSubItemStateEvent(Installer.Events.UserRequestSubItemStateEventArgs e)
        {
            UserRequestSubItemStateEvent?.Invoke(e);
        }

        /// <summary>
        /// Handles the sub item's state change: the view rereads the checkbox state and both icon
        /// visibilities are recomputed. The event arguments are not used.
        /// </summary>
        private void FireOnSubItemStateChangedEvent(Installer.Events.SubItemStateChangedEventArgs e)
        {
            OnPropertyChanged(nameof(IsChecked));
            SetIconsVisibility();
        }
        #endregion


        /// <summary>
        /// Name, tool tip and icons come from the sub item, which reports its state changes back;
        /// check requests go straight to it.
        /// </summary>
        public SubItemPresenter(ISubItem subItem)
        {
            // SetIconsVisibility and IsChecked read BaseSubItem, so it must be set before the call
            // at the end of the constructor.
            BaseSubItem = subItem;
            Name = Helpers.UIHelper.FeatureNameResolver(subItem);
            ToolTipMessage = Helpers.UIHelper.GetToolTipMessage(subItem);
            subItem.SubItemStateChangedEvent += FireOnSubItemStateChangedEvent;
            UserRequestSubItemStateEvent += subItem.FireOnUserRequestSubItemStateEvent;
            // Sets the icon pair once for the initial state; later changes arrive through the
            // state-changed handler.
            SetIconsVisibility();
        }

        #region Properties

        private string name;
        public string Name
        {
            get 
            {
                return name;
            }
            set
            {
                name = value;
                OnPropertyChanged(nameof(Name));
            }
        }


        private string toolTipMessage;
        public string ToolTipMessage
        {
            get 
            { 
                return toolTipMessage; 
            }
            set
            {
                toolTipMessage = value;
                OnPropertyChanged(nameof(ToolTipMessage));
            }
        }

        public bool IsChecked
        {
            get 
            {
                return BaseSubItem.Requested;
            }
            set
            {
                // Requests for an unsupported sub item are dropped. The setter raises no
                // notification itself, so the checkbox refreshes only when the sub item reports a
                // state change.
                if (BaseSubItem.IsSupported)
                {
                    FireOnUserRequestSubItemStateEvent(new Installer.Events.UserRequestSubItemStateEventArgs(value));
                }
            }
        }

        /// <summary>
        /// No change notification is raised for this property anywhere in this class.
        /// </summary>
        public bool IsEnabled => BaseSubItem.IsSupported;
        

        private bool isSelected;
        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
            // Any assignment stores false and announces a change, so the property always reads
            // false and a bound view rereads false.
            set
            {
                isSelected = false;
                OnPropertyChanged(nameof(IsSelected));
            }
        }

        /// <summary>
        /// Both fields start at the enum default, Visible, until the constructor's call to
        /// SetIconsVisibility settles them.
        /// </summary>
        private System.Windows.Visibility uninstalledIconVisility;
        public System.Windows.Visibility UninstalledIconVisility
        {
            get { return uninstalledIconVisility; }
            set 
            { 
                uninstalledIconVisility = value;
                OnPropertyChanged(nameof(UninstalledIconVisility));
                // Only Visible triggers the cross-update, which keeps at most one icon visible
                // after construction. For example, setting InstalledIconVisility to Visible sets
                // this one to Hidden; this setter then sees Hidden and stops, so the two setters
                // never call each other endlessly.
                if(uninstalledIconVisility == Visibility.Visible)
                    InstalledIconVisility = Visibility.Hidden;


            }
        }


        private System.Windows.Visibility installedIconVisility;
        public System.Windows.Visibility InstalledIconVisility
        {
            get { return installedIconVisility; }
            set
            {
                installedIconVisility = value;
                OnPropertyChanged(nameof(InstalledIconVisility));
                // Mirror of the rule in UninstalledIconVisility: showing this icon hides the other
                // one, and setting Hidden leaves the other one unchanged.
                if (installedIconVisility == Visibility.Visible)
                    UninstalledIconVisility = Visibility.Hidden;
            }
        }
        #endregion

        /// <summary>
        /// Installed and requested shows the installed icon, installed but not requested shows the
        /// uninstalled icon, and not installed hides both. In the first two cases the setters hide
        /// the partner icon.
        /// </summary>
        private void SetIconsVisibility()
        {
            if(BaseSubItem.Installed)
            {
                if(BaseSubItem.Requested)
                {
                    InstalledIconVisility = Visibility.Visible;
                }
                else
                {
                    UninstalledIconVisility = Visibility.Visible;
                }
            }
            else
            {
                UninstalledIconVisility = Visibility.Hidden;
                InstalledIconVisility = Visibility.Hidden;
            }
        }
        /// <summary>
        /// Wrapped sub item, set only in the constructor and read by every property that reflects
        /// its state.
        /// </summary>
        ISubItem BaseSubItem;
    }
}
