/*
 * Keeps the workspace's tab strip. It fills Tabs from a TabsProvider for either a device or
 * offline mode, keeps the strip sorted by each tab's fixed index and tracks which tab is current.
 * ShowDeviceFunctionality and ShowOfflineMode each clear the strip, add the new tabs, subscribe to
 * their change requests and then pick a tab to show, all inside InvokeDispatcher. Switching runs
 * through SetDisplayTab and SetCurrentTab, which deactivate the old tab's view model before
 * activating the new one. They fall back to the DeviceInterface tab when the requested view is
 * missing or the switch fails.
 */
using MahApps.Metro.IconPacks;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using FenleVik.CoreHelpers.BootstrapCore;
using FenleVik.CoreHelpers.Logger;
using FenleVik.CoreHelpers.UI;
using FenleVik.WindowsHelpers;
using VirtualControlPanel.CrossPlatform.AbstractInterfaces;
using VirtualControlPanel.CrossPlatform.Enums;
using VirtualControlPanel.Products.Enums;
using VirtualControlPanel.CrossPlatform.Events;
using VirtualControlPanel.CrossPlatform.Services.DeviceFunctionality;
using VirtualControlPanel.GUI.ViewModels.Base;
using VirtualControlPanel.GUI.Views.QuickBar;
using VirtualControlPanel.GUI.Helpers;
using System.Windows;

namespace VirtualControlPanel.GUI.Models.Workspace
{
    public class DeviceFunctionality : SynchronizeDispatcher, IDeviceFunctionality, IConstant
    {
        #region Properties
        /// <summary>
        /// Created lazily on first read, so Tabs is never null. The same collection instance is
        /// kept and is only cleared and refilled.
        /// </summary>
        private ObservableCollection<TabFunction> tabs;
        public ObservableCollection<TabFunction> Tabs
        {
            get
            {
                if (tabs == null)
                {
                    tabs = new ObservableCollection<TabFunction>();
                }

                return tabs;
            }
        }

        /// <summary>
        /// Built once on first read and reused afterwards.
        /// </summary>
        private UserControl quickBar;
        public UserControl QuickBar
        {
            get
            {
                if (quickBar == null)
                {
                    quickBar = new QuickBarView();
                }

                return quickBar;
            }
        }

        /// <summary>
        /// Static, so it is shared by every instance. The static constructor sets it true, and the
        /// first ShowOfflineMode call that opens the activity log clears it, so that jump happens
        /// once per process.
        /// </summary>
        private static bool IsStartUp;

        /// <summary>
        /// ClearTabs does not reset this, so after a refill it can still point to a tab from the
        /// previous set. ShowOfflineMode relies on that to reopen the view that was showing.
        /// </summary>
        private TabFunction currentTab;

        public TabFunction CurrentTab
        {
            get => currentTab;
            set
            {
                currentTab = value;
                OnPropertyChanged(nameof(CurrentTab));
            }
        }
        #endregion

        public DeviceFunctionality() { }

        static DeviceFunctionality()
        {
            IsStartUp = true;
        }
        #region Interface methods
        public void ShowDeviceFunctionality(
            ELanguage eLanguage,
            ESeries eDCSeries,
            EInterface eInterface)
        {
            // Clearing first means tabs from an earlier call never mix with the new model's tabs,
            // and the DeviceInterface tab is shown afterwards.
            Action action = () =>
            {
                Initialize();

                TabsProvider provider = new TabsProvider();
                IEnumerable<TabFunction> functions = provider.GetModelTabs(
                    eLanguage,
                    eDCSeries,
                    eInterface);

                AddTabs(functions);
                SubscribeTabChanged();
                SetDisplayTab(EView.DeviceInterface);
            };

            InvokeDispatcher(action);
        }
        public void ShowOfflineMode(TabsOptions options)
        {
            Action action = () =>
            {
                Initialize();

                TabsProvider provider = new TabsProvider();
                IEnumerable<TabFunction> functions = provider.GetOfflineTabs();

                AddTabs(functions);
                SubscribeTabChanged();

                // Example: with AvoidSwitching false, SkipInitialize true and a tab already
                // current, the DeviceInterface tab is only marked selected, without activating its
                // view model. With SkipInitialize false, the activity log is shown the first time
                // if the log variable is on. Otherwise the view of the previously current tab is
                // shown, or DeviceInterface if none was current.
                if (!options.AvoidSwitching)
                {
                    if ((CurrentTab == null) || !options.SkipInitialize)
                    {
                        if (LoggerHelper.IsLog2VariableOn() && IsStartUp)
                        {
                            IsStartUp = false;
                            SetDisplayTab(EView.ActivityLog);
                        }
                        else
                        {
                            EView? eView = CurrentTabView();
                            if (eView.HasValue)
                            {
                                SetDisplayTab(eView.Value);
                            }
                            else
                            {
                                SetDisplayTab(EView.DeviceInterface);
                            }
                        }
                    }
                    else
                    {
                        SetDisplayTabWithoutInitialize(EView.DeviceInterface);
                    }
                }
            };
            InvokeDispatcher(action);
        }
        private void Initialize()
        {
            ClearTabs();
        }
        #endregion

        #region Tab Handler
        /// <summary>
        /// Calls ActiveViewModel on the tab's BaseTabViewModel and mirrors the outcome in
        /// IsSelected: state on success, false on failure. Returns null when the DataContext is not
        /// a BaseTabViewModel. Any exception is swallowed, and whatever result was obtained so far
        /// is returned.
        /// </summary>
        private async Task<TabStateEvent> SetTabState(TabFunction Tab, bool state)
        {
            TabStateEvent Result = null;

            try
            {
                object obj = Tab.Function.DataContext;
                if (obj is BaseTabViewModel viewModel)
                {
                    Result = await viewModel.ActiveViewModel(state);
                    if (Result.Succeeded)
                    {
                        Tab.IsSelected = state;
                    }
                    else
                    {
                        Tab.IsSelected = false;
                    }
                }
            }
            catch (Exception) { }

            return Result;
        }
        private void SubscribeTabChanged()
        {
            // Removing before adding keeps a single subscription per tab, even when the same tab
            // objects pass through here again.
            foreach (TabFunction Tab in Tabs)
            {
                Tab.ChangeTabEvent -= FireOnChangeTabEvent;
                Tab.ChangeTabEvent += FireOnChangeTabEvent;
            }
        }
        /// <summary>
        /// Reached from a tab's DisplayTabCommand, and the switch itself is queued through
        /// InvokeDispatcher.
        /// </summary>
        private void FireOnChangeTabEvent(object sender, ChangeTabEvent e)
        {
            InvokeDispatcher(() =>
            {
                SetDisplayTab(e.View);
            });
        }

        private EView? CurrentTabView()
        {
            return CurrentTab?.View;
        }
        #endregion

        #region Tabs Functionality
        private void AddTab(TabFunction function)
        {
            // Rebuilds the whole list sorted by TabFunction.CompareTo, which orders by the fixed
            // Index, so Tabs stays in strip order after each insertion. For example, adding
            // Control (3) to DeviceInterface (0) and Waveform (4) gives 0, 3, 4.
            List<TabFunction> functions = Tabs.ToList();
            functions.Add(function);
            functions.Sort();

            ClearTabs();
            Tabs.AddRange(functions);
        }
        private void AddTabs(IEnumerable<TabFunction> functions)
        {
            if (functions != null)
            {
                foreach (TabFunction function in functions)
                {
                    AddTab(function);
                }
            }
        }
        private void ClearTabs()
        {
            Tabs.Clear();
        }
        #endregion

        #region Tabs Status
        public EView? GetDisplayTab()
        {
            return CurrentTabView();
        }

        /// <summary>
        /// Because this is async void, callers get control back at the first await and cannot
        /// observe the outcome. The first tab with the matching view is used, and if it is already
        /// current nothing changes.
        /// </summary>
        public async void SetDisplayTab(EView view)
        {
            foreach (TabFunction tab in Tabs)
            {
                if (tab.View == view)
                {
                    if ((CurrentTab == null) || (CurrentTab != tab))
                    {
                        if (!await SetCurrentTab(tab))
                        {
                            // SetCurrentTab returns false only when no tab is current yet or the
                            // switch threw. In that case the loop ends and the default tab is
                            // forced.
                            break;
                        }
                    }

                    //success
                    return;
                }
            }

            // Also reached when no tab in Tabs has the requested view.
            ForceDefaultTab();
        }
        /// <summary>
        /// Selects the first tab with the view without calling ActiveViewModel and without clearing
        /// the old tab's IsSelected. When nothing matches, CurrentTab stays as it was.
        /// </summary>
        private void SetDisplayTabWithoutInitialize(EView view)
        {
            foreach (TabFunction tab in Tabs)
            {
                if (tab.View == view)
                {
                    CurrentTab = tab;
                    CurrentTab.IsSelected = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Activates the DeviceInterface tab through SetTabState and then makes it current,
        /// whatever SetTabState returned.
        /// </summary>
        private async void ForceDefaultTab()
        {
            TabFunction inteerfaceTab = Tabs.Where(tab => tab.View == EView.DeviceInterface).FirstOrDefault();
            await SetTabState(inteerfaceTab, true);
            CurrentTab = inteerfaceTab;
        }

        /// <summary>
        /// Deactivates the current tab first, and activates the new tab only if the current one
        /// does not refuse. If either tab refuses, the current tab is reactivated and stays
        /// current. True is still returned in that case, so SetDisplayTab does not fall back to the
        /// default tab.
        /// </summary>
        private async Task<bool> SetCurrentTab(TabFunction tab)
        {
            try
            {
                if((tab != null) && (CurrentTab != null))
                {
                    TabFunction previous = CurrentTab;

                    TabStateEvent CurrentTabState = await SetTabState(CurrentTab, false);
                    if (CurrentTabState.Refuse == false)
                    {
                        TabStateEvent SelectedTabState = await SetTabState(tab, true);
                        if (SelectedTabState.Refuse == false)
                        {
                            CurrentTab = tab;
                            return true;
                        }
                        else
                        {
                            await SetTabState(CurrentTab, true);
                            return true;
                        }
                    }
                    else
                    {
                        await SetTabState(CurrentTab, true);
                        return true;
                    }
                }
            }
            catch (Exception e1)
            {
                // The names start empty so the log line still forms when a tab or its view model
                // is missing.
                string CurrentTabName = string.Empty;
                string SelectedTabName = string.Empty;

                if (CurrentTab != null)
                {
                    object obj = CurrentTab.Function.DataContext;
                    if (obj is BaseTabViewModel viewModel)
                    {
                        CurrentTabName = viewModel.TabName;
                    }
                }

                if (tab != null)
                {
                    object obj = tab.Function.DataContext;
                    if (obj is BaseTabViewModel viewModel)
                    {
                        SelectedTabName = viewModel.TabName;
                    }
                }

                GUILogger.LogToFile(e1, $"Failed to change tab from {CurrentTabName} to {SelectedTabName}.");
            }

            return false;
        }
        #endregion
    }
}
