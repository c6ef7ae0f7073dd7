/*
 * Describes one tab of the workspace strip: the control it shows, its icon, the EView it stands
 * for and a fixed Index derived from that view. Index drives CompareTo, which DeviceFunctionality
 * uses to sort the strip. Executing DisplayTabCommand only raises ChangeTabEvent with this tab's
 * View. The owner then decides whether to switch and sets IsSelected, which resizes the icon and
 * notifies bindings.
 */
using MahApps.Metro.IconPacks;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FenleVik.CoreHelpers.UI;
using FenleVik.WindowsHelpers;
using VirtualControlPanel.CrossPlatform.Enums;
using VirtualControlPanel.CrossPlatform.Events;
using VirtualControlPanel.GUI.ViewModels.Base;

namespace VirtualControlPanel.GUI.Models.Workspace
{
    public class TabFunction : SynchronizeDispatcher, IComparable<TabFunction>
    {
        #region Properties
        /// <summary>
        /// Icon sizes in WPF units: 30 by 30 when selected, 25 by 25 otherwise.
        /// </summary>
        private int IconHeightSelected = 30;
        private int IconWidthSelected = 30;
        private int IconHeightNonSelected = 25;
        private int IconWidthNonSelected = 25;
        public int Index { get; private set; }
        public PackIconBase Icon { get; private set; }
        public UserControl Function { get; private set; }

        private EView view;
        public EView View
        {
            get => view;
            internal set
            {
                view = value;
            }
        }

        private bool isSelected;
        public bool IsSelected
        {
            get => isSelected;
            // Each assignment resizes Icon, so Icon must already be set before IsSelected is first
            // assigned.
            set
            {
                isSelected = value;
                if (value == true)
                {
                    Icon.Width = IconWidthSelected;
                    Icon.Height = IconHeightSelected;
                }
                else
                {
                    Icon.Width = IconHeightNonSelected;
                    Icon.Height = IconWidthNonSelected;
                }
                OnPropertyChanged(nameof(IsSelected));
            }
        }

        private Visibility isVisible;
        public Visibility IsVisible
        {
            get => isVisible;
            private set
            {
                isVisible = value;
                OnPropertyChanged(nameof(IsVisible));
            }
        }

        public string Name { get; private set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Function must be non-null because its DataContext is read immediately, and Name comes
        /// from the view model's TabName or is empty. Icon is assigned before IsSelected = false
        /// because that setter writes Icon's size. Tabs start visible and unselected.
        /// </summary>
        public TabFunction(UserControl Function, PackIconBase Icon, EView eView)
        {
            this.Function = Function;

            if (Function.DataContext is BaseTabViewModel TabViewModel)
            {
                Name = TabViewModel.TabName;
            }
            else
            {
                Name = string.Empty;
            }
            this.Icon = Icon;
            IsSelected = false;
            View = eView;

            Index = SetIndex(eView);

            IsVisible = Visibility.Visible;
        }
        #endregion

        #region Compare methods
        /// <summary>
        /// Orders by Index ascending, with a null tab treated as smaller. For example, Control (3)
        /// compared with MultiModel (1) gives 1, so Control sorts after it. Views that all fall to
        /// index 15 compare equal.
        /// </summary>
        public int CompareTo(TabFunction that)
        {
            if (that == null)
            {
                return 1;
            }
            else if (Index > that.Index)
            {
                return 1;
            }
            else if (Index < that.Index)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Fixed position of each view in the strip, for example DeviceInterface 0 and SAS 14. Any
        /// view not listed goes to 15, after all of them.
        /// </summary>
        private int SetIndex(EView eView)
        {
            switch (eView)
            {
                case EView.DeviceInterface:
                    return 0;
                case EView.MultiModel:
                    return 1;
                case EView.ActivityLog:
                    return 2;
                case EView.Control:
                    return 3;
                case EView.Waveform:
                    return 4;
                case EView.Terminal:
                    return 5;
                case EView.Sequencer:
                    return 6;
                case EView.Protection:
                    return 7;
                case EView.AnalogProgramming:
                    return 8;
                case EView.Miscellaneous:
                    return 9;
                case EView.GlobalCommands:
                    return 10;
                case EView.SlewRate:
                    return 11;
                case EView.InternalResistance:
                    return 12;
                case EView.ConstantPower:
                    return 13;
                case EView.SAS:
                    return 14;
                default:
                    return 15;
            }
        }
        #endregion

        #region RelayCommands
        private ICommand displayTabCommand;
        public ICommand DisplayTabCommand
        {
            get
            {
                if (displayTabCommand == null)
                {
                    displayTabCommand = new RelayCommand(DisplayTabExecute);
                }
                return displayTabCommand;
            }
        }

        private void DisplayTabExecute(object a)
        {
            PublishChangeTabEvent();
        }
        #endregion

        #region Event Handler
        /// <summary>
        /// This is a plain delegate property rather than an event, so any holder can also replace
        /// or clear all handlers by assignment.
        /// </summary>
        public ChangeTabEventHandler ChangeTabEvent { get; set; }
        private void PublishChangeTabEvent()
        {
            // Does nothing when no handler is attached.
            ChangeTabEvent?.Invoke(this, new ChangeTabEvent(View));
        }
        #endregion
    }
}
