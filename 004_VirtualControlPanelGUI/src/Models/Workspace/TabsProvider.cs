/*
 * Builds the ordered list of tabs, each a TabFunction made from a view, an icon and an EView key,
 * that the workspace shows for a given product series, command language and interface.
 * GetModelTabs picks a per-product list of EView keys. GetTabs puts the offline tabs in front of
 * it. ResolveSeriesFunctionalities then turns each key into a TabFunction through GetFunctionality
 * and drops keys that have no case. The DeviceInterface, MultiModel and ActivityLog views and
 * their TabFunction wrappers live in static fields, so every call and every provider instance
 * shares them. Every other tab gets a new view on each call, and the key lists are cached per
 * instance on first read.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using MahApps.Metro.IconPacks;
using MahApps.Metro.IconPacks.BoxIcons;
using MahApps.Metro.IconPacks.FeatherIcons;
using MahApps.Metro.IconPacks.FontAwesome;
using MahApps.Metro.IconPacks.ForkAwesome;
using MahApps.Metro.IconPacks.Material;
using MahApps.Metro.IconPacks.MaterialDesign;
using MahApps.Metro.IconPacks.Octicons;
using MahApps.Metro.IconPacks.Unicons;
using MahApps.Metro.IconPacks.VaadinIcons;
using FenleVik.CoreHelpers.Logger;
using VirtualControlPanel.CrossPlatform.Enums;
using VirtualControlPanel.GUI.Views.ActivityLog;
using VirtualControlPanel.GUI.Views.DC.AnalogPrograming;
using VirtualControlPanel.GUI.Views.DC.Control;
using VirtualControlPanel.GUI.Views.DC.ConstantPower;
using VirtualControlPanel.GUI.Views.DC.GlobalCommands;
using VirtualControlPanel.GUI.Views.DC.InternalResistance;
using VirtualControlPanel.GUI.Views.DC.Miscellaneous;
using VirtualControlPanel.GUI.Views.DC.Protection;
using VirtualControlPanel.GUI.Views.DC.SAS;
using VirtualControlPanel.GUI.Views.DC.Sequencer;
using VirtualControlPanel.GUI.Views.DC.SlewRate;
using VirtualControlPanel.GUI.Views.DC.Waveform;
using VirtualControlPanel.GUI.Views.InitialSettings;
using VirtualControlPanel.GUI.Views.MultiModel;
using VirtualControlPanel.GUI.Views.Terminal;

namespace VirtualControlPanel.GUI.Models.Workspace
{
    /// <summary>
    /// Each provider instance keeps its own cached key lists, but the three shared tabs are static,
    /// so a second provider does not create second copies of those views.
    /// </summary>
    internal class TabsProvider
    {
        /*--------------------------------------------------------------*/
        #region - Icons -

        private static PackIconBase MultiModelIcon => new PackIconMaterial { Kind = PackIconMaterialKind.Devices };
        /// <summary>
        /// Each icon property is expression-bodied and builds a new icon object on every read,
        /// unlike the views below, so each TabFunction built from it receives its own icon
        /// instance.
        /// </summary>
        private static PackIconBase DeviceInterfaceIcon => new PackIconVaadinIcons { Kind = PackIconVaadinIconsKind.Power };
        private static PackIconBase ActivityLogIcon => new PackIconForkAwesome { Kind = PackIconForkAwesomeKind.LineChart };
        private static PackIconBase ControlIcon => new PackIconUnicons { Kind = PackIconUniconsKind.Compress };
        private static PackIconBase TerminallIcon => new PackIconBoxIcons { Kind = PackIconBoxIconsKind.RegularTerminal };
        /// <summary>
        /// ProtectionlIcon is read in two places: GetFunctionality uses it for the DC protection
        /// tab and GetModelTabs uses it for the AC protection tab.
        /// </summary>
        private static PackIconBase ProtectionlIcon => new PackIconOcticons { Kind = PackIconOcticonsKind.Alert };
        private static PackIconBase SequencerIcon => new PackIconMaterial { Kind = PackIconMaterialKind.Timer };
        private static PackIconBase WaveformIcon => new PackIconBoxIcons { Kind = PackIconBoxIconsKind.LogosBarChartJs };
        private static PackIconBase AnalogProgrammingIcon => new PackIconMaterialDesign { Kind = PackIconMaterialDesignKind.Input };
        private static PackIconBase MiscellaneousIcon => new PackIconUnicons { Kind = PackIconUniconsKind.Exclamation };
        private static PackIconBase GlobalCommandsIcon => new PackIconUnicons { Kind = PackIconUniconsKind.Location };
        private static PackIconBase SlewRateIcon => new PackIconFeatherIcons { Kind = PackIconFeatherIconsKind.TrendingUp };
        private static PackIconBase InternalResistanceIcon => new PackIconMaterial { Kind = PackIconMaterialKind.ImageFilterCenterFocusStrong };
        private static PackIconBase ConstantPowerIcon => new PackIconFontAwesome { Kind = PackIconFontAwesomeKind.BoltSolid };
        private static PackIconBase SASIcon => new PackIconFontAwesome { Kind = PackIconFontAwesomeKind.SolarPanelSolid };

        #endregion
        /*--------------------------------------------------------------*/
        #region - Tabs -

        private static UserControl DeviceInterface => deviceInterface ??= new InitialSettingsView();
        /// <summary>
        /// Stays null until DeviceInterface is first read, then holds the one InitialSettingsView
        /// that all providers share.
        /// </summary>
        private static UserControl deviceInterface;

        /// <summary>
        /// The view is built only on the first read, so its construction cost falls on the first
        /// tab list built, not on type initialisation.
        /// </summary>
        private static UserControl MultiModel => multiModel ??= new MultiModelView();
        private static UserControl multiModel;

        /// <summary>
        /// In this class ActivityLog is read only through TabActivityLog, which GetFunctionality
        /// reaches only for the ActivityLog key. That key is in the offline list only when the
        /// logging switch is on, so with it off this view is never constructed.
        /// </summary>
        private static UserControl ActivityLog => activityLog ??= new ActivityLogView();
        private static UserControl activityLog;

        #endregion
        /*--------------------------------------------------------------*/
        #region - Disposable Tabs -

        private static TabFunction TabDeviceInterface => tabDeviceInterface ??= new(DeviceInterface, DeviceInterfaceIcon, VirtualControlPanel.CrossPlatform.Enums.EView.DeviceInterface);
        /// <summary>
        /// GetFunctionality returns this same object every time, so lists from separate
        /// GetModelTabs or GetOfflineTabs calls hold the identical TabFunction for this tab.
        /// </summary>
        private static TabFunction tabDeviceInterface;

        /// <summary>
        /// Shared wrapper for the MultiModel view, created once like TabDeviceInterface.
        /// </summary>
        private static TabFunction TabMultiModel => tabMultiModel ??= new(MultiModel, MultiModelIcon, VirtualControlPanel.CrossPlatform.Enums.EView.MultiModel);
        private static TabFunction tabMultiModel;

        /// <summary>
        /// Shared wrapper for the ActivityLog view; it is created only if the offline list contains
        /// ActivityLog.
        /// </summary>
        private static TabFunction TabActivityLog => tabActivityLog ??= new(ActivityLog, ActivityLogIcon, VirtualControlPanel.CrossPlatform.Enums.EView.ActivityLog);
        private static TabFunction tabActivityLog;

        #endregion
        /*--------------------------------------------------------------*/
        #region - Functionalities -

        /******************/
        #region - Genesys -

        //Genesys GEN
        private IEnumerable<VirtualControlPanel.CrossPlatform.Enums.EView> GenesysGENModelTabs => genesysGENModelTabs ??= new List<VirtualControlPanel.CrossPlatform.Enums.EView> {
            VirtualControlPanel.CrossPlatform.Enums.EView.Control,
            VirtualControlPanel.CrossPlatform.Enums.EView.Waveform,
            VirtualControlPanel.CrossPlatform.Enums.EView.Terminal,
            VirtualControlPanel.CrossPlatform.Enums.EView.Protection,
            VirtualControlPanel.CrossPlatform.Enums.EView.Miscellaneous,
            VirtualControlPanel.CrossPlatform.Enums.EView.GlobalCommands,
            VirtualControlPanel.CrossPlatform.Enums.EView.SAS,
        };
        /// <summary>
        /// Filled on the first read of GenesysGENModelTabs and kept for this instance. In every key
        /// list below, the key order is the order of the tabs that follow the offline tabs in
        /// GetTabs's result.
        /// </summary>
        private IEnumerable<VirtualControlPanel.CrossPlatform.Enums.EView> genesysGENModelTabs;

        //Genesys SCPI
        private IEnumerable<VirtualControlPanel.CrossPlatform.Enums.EView> GenesysSCPIModelTabs => genesysSCPIModelTabs ??= new List<VirtualControlPanel.CrossPlatform.Enums.EView> {
            VirtualControlPanel.CrossPlatform.Enums.EView.Control,
            VirtualControlPanel.CrossPlatform.Enums.EView.Waveform,
            VirtualControlPanel.CrossPlatform.Enums.EView.Terminal,
            VirtualControlPanel.CrossPlatform.Enums.EView.Protection,
            VirtualControlPanel.CrossPlatform.Enums.EView.Miscellaneous,
            VirtualControlPanel.CrossPlatform.Enums.EView.GlobalCommands,
            VirtualControlPanel.CrossPlatform.Enums.EView.SAS,
        };
        /// <summary>
        /// Used for Genesys with SCPI over RS, and also for any interface other than RS or GPIB. It
        /// holds the same seven keys as the Genesys GEN list.
        /// </summary>
        private IEnumerable<VirtualControlPanel.CrossPlatform.Enums.EView> genesysSCPIModelTabs;

        //Genesys SCPIIEEE
        private IEnumerable<VirtualControlPanel.CrossPlatform.Enums.EView> GenesysSCPIIEEEModelTabs => genesysSCPIIEEEModelTabs ??= new List<VirtualControlPanel.CrossPlatform.Enums.EView> {
            VirtualControlPanel.CrossPlatform.Enums.EView.Control,
            VirtualControlPanel.CrossPlatform.Enums.EView.Waveform,
            VirtualControlPanel.CrossPlatform.Enums.EView.Terminal,
            VirtualControlPanel.CrossPlatform.Enums.EView.Protection,
            VirtualControlPanel.CrossPlatform.Enums.EView.Miscellaneous,
            VirtualControlPanel.CrossPlatform.Enums.EView.GlobalCommands,
            VirtualControlPanel.CrossPlatform.Enums.EView.SAS,
        };
        /// <summary>
        /// Used only for Genesys SCPI over GPIB. Its keys match the RS list, so for Genesys SCPI
        /// the interface does not change the resulting tabs.
        /// </summary>
        private IEnumerable<VirtualControlPanel.CrossPlatform.Enums.EView> genesysSCPIIEEEModelTabs;

        #endregion
        /******************/
        #region - GenesysPlus -

        //GenesysPlus GEN
        private IEnumerable<VirtualControlPanel.CrossPlatform.Enums.EView> GenesysPlusGENModelTabs => genesysPlusGENModelTabs ??= new List<VirtualControlPanel.CrossPlatform.Enums.EView> {
            VirtualControlPanel.CrossPlatform.Enums.EView.Control,
            VirtualControlPanel.CrossPlatform.Enums.EView.Waveform,
            VirtualControlPanel.CrossPlatform.Enums.EView.Terminal,
            VirtualControlPanel.CrossPlatform.Enums.EView.Protection,
            VirtualControlPanel.CrossPlatform.Enums.EView.AnalogProgramming,
            VirtualControlPanel.CrossPlatform.Enums.EView.Miscellaneous,
            VirtualControlPanel.CrossPlatform.Enums.EView.GlobalCommands,
            VirtualControlPanel.CrossPlatform.Enums.EView.SAS,
        };
        /// <summary>
        /// GenesysPlus GEN adds AnalogProgramming to the Genesys set, giving eight keys.
        /// </summary>
        private IEnumerable<VirtualControlPanel.CrossPlatform.Enums.EView> genesysPlusGENModelTabs;

        //GenesysPlus SCPI
        private IEnumerable<VirtualControlPanel.CrossPlatform.Enums.EView> GenesysPlusSCPIModelTabs => genesysPlusSCPIModelTabs ??= new List<VirtualControlPanel.CrossPlatform.Enums.EView> {
            VirtualControlPanel.CrossPlatform.Enums.EView.Control,
            VirtualControlPanel.CrossPlatform.Enums.EView.Waveform,
            VirtualControlPanel.CrossPlatform.Enums.EView.Terminal,
            VirtualControlPanel.CrossPlatform.Enums.EView.Sequencer,
            VirtualControlPanel.CrossPlatform.Enums.EView.Protection,
            VirtualControlPanel.CrossPlatform.Enums.EView.AnalogProgramming,
            VirtualControlPanel.CrossPlatform.Enums.EView.Miscellaneous,
            VirtualControlPanel.CrossPlatform.Enums.EView.GlobalCommands,
            VirtualControlPanel.CrossPlatform.Enums.EView.SlewRate,
            VirtualControlPanel.CrossPlatform.Enums.EView.InternalResistance,
            VirtualControlPanel.CrossPlatform.Enums.EView.ConstantPower,
            VirtualControlPanel.CrossPlatform.Enums.EView.SAS,
        };
        /// <summary>
        /// GenesysPlus SCPI has twelve keys, adding Sequencer, SlewRate, InternalResistance and
        /// ConstantPower. With the two offline tabs, GetModelTabs returns 2 + 12 = 14 tabs, or 15
        /// when ActivityLog is also offline.
        /// </summary>
        private IEnumerable<VirtualControlPanel.CrossPlatform.Enums.EView> genesysPlusSCPIModelTabs;

        //GenesysPlus Registers
        private IEnumerable<VirtualControlPanel.CrossPlatform.Enums.EView> GenesysPlusRegistersModelTabs => genesysPlusRegistersModelTabs ??= new List<VirtualControlPanel.CrossPlatform.Enums.EView> {
            VirtualControlPanel.CrossPlatform.Enums.EView.Control,
            VirtualControlPanel.CrossPlatform.Enums.EView.Waveform,
            VirtualControlPanel.CrossPlatform.Enums.EView.Terminal,
            VirtualControlPanel.CrossPlatform.Enums.EView.Sequencer,
            VirtualControlPanel.CrossPlatform.Enums.EView.Protection,
            VirtualControlPanel.CrossPlatform.Enums.EView.AnalogProgramming,
            VirtualControlPanel.CrossPlatform.Enums.EView.Miscellaneous,
            VirtualControlPanel.CrossPlatform.Enums.EView.GlobalCommands,
            VirtualControlPanel.CrossPlatform.Enums.EView.SlewRate,
            VirtualControlPanel.CrossPlatform.Enums.EView.InternalResistance,
            VirtualControlPanel.CrossPlatform.Enums.EView.ConstantPower,
            VirtualControlPanel.CrossPlatform.Enums.EView.SAS,
        };
        /// <summary>
        /// Same twelve keys in the same order as the GenesysPlus SCPI list; it is reached only for
        /// GenesysPlusDC with the Registers language.
        /// </summary>
        private IEnumerable<VirtualControlPanel.CrossPlatform.Enums.EView> genesysPlusRegistersModelTabs;

        //GenesysPlus CANOpen
        private IEnumerable<VirtualControlPanel.CrossPlatform.Enums.EView> GenesysPlusSDOModelTabs => genesysPlusSDOModelTabs ??= new List<VirtualControlPanel.CrossPlatform.Enums.EView> {
            VirtualControlPanel.CrossPlatform.Enums.EView.Control,
            VirtualControlPanel.CrossPlatform.Enums.EView.Waveform,
            VirtualControlPanel.CrossPlatform.Enums.EView.Terminal,
            VirtualControlPanel.CrossPlatform.Enums.EView.Sequencer,
            VirtualControlPanel.CrossPlatform.Enums.EView.Protection,
            VirtualControlPanel.CrossPlatform.Enums.EView.AnalogProgramming,
            VirtualControlPanel.CrossPlatform.Enums.EView.Miscellaneous,
            VirtualControlPanel.CrossPlatform.Enums.EView.SlewRate,
            VirtualControlPanel.CrossPlatform.Enums.EView.InternalResistance,
            VirtualControlPanel.CrossPlatform.Enums.EView.ConstantPower,
            VirtualControlPanel.CrossPlatform.Enums.EView.SAS,
        };
        /// <summary>
        /// Eleven keys: the GenesysPlus SCPI set without GlobalCommands. It is reached only for
        /// GenesysPlusDC with the SDOPDO language.
        /// </summary>
        private IEnumerable<VirtualControlPanel.CrossPlatform.Enums.EView> genesysPlusSDOModelTabs;

        #endregion
        /******************/
        #region - ZPlus -

        //ZPlus SCPI
        private IEnumerable<VirtualControlPanel.CrossPlatform.Enums.EView> ZPlusSCPIModelTabs => zPlusSCPIModelTabs ??= new List<VirtualControlPanel.CrossPlatform.Enums.EView> {
            VirtualControlPanel.CrossPlatform.Enums.EView.Control,
            VirtualControlPanel.CrossPlatform.Enums.EView.Waveform,
            VirtualControlPanel.CrossPlatform.Enums.EView.Terminal,
            VirtualControlPanel.CrossPlatform.Enums.EView.Sequencer,
            VirtualControlPanel.CrossPlatform.Enums.EView.Protection,
            VirtualControlPanel.CrossPlatform.Enums.EView.AnalogProgramming,
            VirtualControlPanel.CrossPlatform.Enums.EView.Miscellaneous,
            VirtualControlPanel.CrossPlatform.Enums.EView.GlobalCommands,
            VirtualControlPanel.CrossPlatform.Enums.EView.SAS,
        };
        /// <summary>
        /// ZPlus SCPI over RS, and the fallback for other non-GPIB interfaces: nine keys, with
        /// Sequencer but without SlewRate, InternalResistance and ConstantPower.
        /// </summary>
        private IEnumerable<VirtualControlPanel.CrossPlatform.Enums.EView> zPlusSCPIModelTabs;

        //ZPlus SCPIIEEE
        private IEnumerable<VirtualControlPanel.CrossPlatform.Enums.EView> ZPlusSCPIIEEEModelTabs => zPlusSCPIIEEEModelTabs ??= new List<VirtualControlPanel.CrossPlatform.Enums.EView> {
            VirtualControlPanel.CrossPlatform.Enums.EView.Control,
            VirtualControlPanel.CrossPlatform.Enums.EView.Waveform,
            VirtualControlPanel.CrossPlatform.Enums.EView.Terminal,
            VirtualControlPanel.CrossPlatform.Enums.EView.Sequencer,
            VirtualControlPanel.CrossPlatform.Enums.EView.Protection,
            VirtualControlPanel.CrossPlatform.Enums.EView.AnalogProgramming,
            VirtualControlPanel.CrossPlatform.Enums.EView.Miscellaneous,
            VirtualControlPanel.CrossPlatform.Enums.EView.GlobalCommands,
            VirtualControlPanel.CrossPlatform.Enums.EView.SAS,
        };
        /// <summary>
        /// Same nine keys as the ZPlus RS list, used for GPIB, so the interface does not change
        /// ZPlus SCPI tabs.
        /// </summary>
        private IEnumerable<VirtualControlPanel.CrossPlatform.Enums.EView> zPlusSCPIIEEEModelTabs;

        //ZPlus GEN
        private IEnumerable<VirtualControlPanel.CrossPlatform.Enums.EView> ZPlusGENModelTabs => zPlusGENModelTabs ??= new List<VirtualControlPanel.CrossPlatform.Enums.EView> {
            VirtualControlPanel.CrossPlatform.Enums.EView.Control,
            VirtualControlPanel.CrossPlatform.Enums.EView.Waveform,
            VirtualControlPanel.CrossPlatform.Enums.EView.Terminal,
            VirtualControlPanel.CrossPlatform.Enums.EView.Protection,
            VirtualControlPanel.CrossPlatform.Enums.EView.AnalogProgramming,
            VirtualControlPanel.CrossPlatform.Enums.EView.Miscellaneous,
            VirtualControlPanel.CrossPlatform.Enums.EView.GlobalCommands,
            VirtualControlPanel.CrossPlatform.Enums.EView.SAS,
        };
        /// <summary>
        /// ZPlus GEN has eight keys: the ZPlus SCPI set without Sequencer.
        /// </summary>
        private IEnumerable<VirtualControlPanel.CrossPlatform.Enums.EView> zPlusGENModelTabs;

        #endregion
        /******************/
        #region - Offline Tabs -

        private IEnumerable<VirtualControlPanel.CrossPlatform.Enums.EView> OfflineTabs
        {

            // The offline set is decided once per instance, on first read. After that the cached
            // list is returned, so a later change to the logging switch does not affect this
            // provider.
            get
            {
                if (offlineTabs is null)
                {
                    // When the switch is on, ActivityLog joins the offline tabs and so appears in
                    // every non-null list GetModelTabs returns, AC included.
                    if (LoggerHelper.IsLog2VariableOn())
                    {

                        // DeviceInterface and MultiModel come first in both branches, so they lead
                        // every tab list this class builds.
                        offlineTabs = new List<VirtualControlPanel.CrossPlatform.Enums.EView> {
                            VirtualControlPanel.CrossPlatform.Enums.EView.DeviceInterface,
                            VirtualControlPanel.CrossPlatform.Enums.EView.MultiModel,
                            VirtualControlPanel.CrossPlatform.Enums.EView.ActivityLog
                        };
                    }
                    else
                    {
                        // Without logging there are only two offline tabs, so a GenesysPlus SCPI
                        // result has 14 entries instead of 15.
                        offlineTabs = new List<VirtualControlPanel.CrossPlatform.Enums.EView> {
                            VirtualControlPanel.CrossPlatform.Enums.EView.DeviceInterface,
                            VirtualControlPanel.CrossPlatform.Enums.EView.MultiModel,
                        };
                    }

                }
                return offlineTabs;
            }

        }
        private IEnumerable<VirtualControlPanel.CrossPlatform.Enums.EView> offlineTabs;
        #endregion
        /******************/
        #region - Individual Functionalities -

        private TabFunction GetFunctionality(VirtualControlPanel.CrossPlatform.Enums.EView eView)
        {
            // Three keys return the cached static wrappers; every other listed key constructs a
            // new view and TabFunction on each call. So two calls for Control give two separate
            // ControlView objects, while two calls for MultiModel give the same one.
            switch (eView)
            {
                case VirtualControlPanel.CrossPlatform.Enums.EView.Sequencer:
                    return new(new SequencerView(), SequencerIcon, VirtualControlPanel.CrossPlatform.Enums.EView.Sequencer);
                case VirtualControlPanel.CrossPlatform.Enums.EView.Waveform:
                    return new(new WaveformView(), WaveformIcon, VirtualControlPanel.CrossPlatform.Enums.EView.Waveform);
                case VirtualControlPanel.CrossPlatform.Enums.EView.Terminal:
                    return new(new TerminalView(), TerminallIcon, VirtualControlPanel.CrossPlatform.Enums.EView.Terminal);
                case VirtualControlPanel.CrossPlatform.Enums.EView.Control:
                    return new(new ControlView(), ControlIcon, VirtualControlPanel.CrossPlatform.Enums.EView.Control);
                // These three shared cases return the same wrapper each time, while the DC cases
                // around them construct fresh views.
                case VirtualControlPanel.CrossPlatform.Enums.EView.MultiModel:
                    return TabMultiModel;
                case VirtualControlPanel.CrossPlatform.Enums.EView.DeviceInterface:
                    return TabDeviceInterface;
                // This is the DC ProtectionView; the AC protection view is built directly in
                // GetModelTabs and never goes through this switch.
                case VirtualControlPanel.CrossPlatform.Enums.EView.Protection:
                    return new(new ProtectionView(), ProtectionlIcon, VirtualControlPanel.CrossPlatform.Enums.EView.Protection);
                case VirtualControlPanel.CrossPlatform.Enums.EView.AnalogProgramming:
                    return new(new AnalogProgramingView(), AnalogProgrammingIcon, VirtualControlPanel.CrossPlatform.Enums.EView.AnalogProgramming);
                case VirtualControlPanel.CrossPlatform.Enums.EView.Miscellaneous:
                    return new(new MiscellaneousView(), MiscellaneousIcon, VirtualControlPanel.CrossPlatform.Enums.EView.Miscellaneous);
                case VirtualControlPanel.CrossPlatform.Enums.EView.GlobalCommands:
                    return new(new GlobalCommandsView(), GlobalCommandsIcon, VirtualControlPanel.CrossPlatform.Enums.EView.GlobalCommands);
                case VirtualControlPanel.CrossPlatform.Enums.EView.SlewRate:
                    return new(new SlewRateView(), SlewRateIcon, VirtualControlPanel.CrossPlatform.Enums.EView.SlewRate);
                case VirtualControlPanel.CrossPlatform.Enums.EView.InternalResistance:
                    return new(new InternalResistanceView(), InternalResistanceIcon, VirtualControlPanel.CrossPlatform.Enums.EView.InternalResistance);
                case VirtualControlPanel.CrossPlatform.Enums.EView.ConstantPower:
                    return new(new ConstantPowerView(), ConstantPowerIcon, VirtualControlPanel.CrossPlatform.Enums.EView.ConstantPower);
                case VirtualControlPanel.CrossPlatform.Enums.EView.SAS:
                    return new(new SASView(), SASIcon, VirtualControlPanel.CrossPlatform.Enums.EView.SAS);
                case VirtualControlPanel.CrossPlatform.Enums.EView.ActivityLog:
                    return TabActivityLog;
                // Keys with no case give null, which ResolveSeriesFunctionalities drops, so a key
                // added to a series list without a case here silently yields no tab.
                default:
                    return null;
            }

        }


        #endregion
        /******************/
        #region - Get Tabs -

        private IEnumerable<TabFunction> ResolveSeriesFunctionalities(IEnumerable<VirtualControlPanel.CrossPlatform.Enums.EView> Functionalities)
        {
            // Keeps the input order and skips nulls. For example, [Control, K, Terminal], where K
            // has no case, gives two tabs; an empty input gives an empty list, not null.
            List<TabFunction> tabFunctions = new();
            foreach (VirtualControlPanel.CrossPlatform.Enums.EView item in Functionalities)
            {
                TabFunction func = GetFunctionality(item);
                if (func != null)
                    tabFunctions.Add(func);
            }
            return tabFunctions;
        }

        private IEnumerable<TabFunction> GetTabs(IEnumerable<VirtualControlPanel.CrossPlatform.Enums.EView> Functionalities)
        {
            // The offline list is rebuilt on every call, but its views are the cached ones, so
            // only the list object and the wrappers' container are new.
            IEnumerable<TabFunction> OfflineTabs = GetOfflineTabs();
            IEnumerable<TabFunction> FunctionalityTabs = ResolveSeriesFunctionalities(Functionalities);
            /*Its safe to crat a new list, even if the tabs are disposed, its by reference and, by the end of the day, every tab is stored*/
            List<TabFunction> Tabs = new();
            // Offline tabs are copied first so they lead the result. For Genesys GEN with logging
            // off the order is DeviceInterface, MultiModel, Control, Waveform, Terminal,
            // Protection, Miscellaneous, GlobalCommands, SAS: nine tabs.
            foreach (TabFunction item in OfflineTabs)
            {
                Tabs.Add(item);
            }
            foreach (TabFunction item in FunctionalityTabs)
            {
                Tabs.Add(item);
            }


            return Tabs;

        }

        /// <summary>
        /// Based on some user characteristfics like Language, Series and Interface, it will return the tabs enabled for that context.
        /// </summary>
        public IEnumerable<TabFunction> GetModelTabs(VirtualControlPanel.Products.Enums.ELanguage eLanguage, VirtualControlPanel.Products.Enums.ESeries eDCSeries, VirtualControlPanel.Products.Enums.EInterface eInterface)
        {

            // Returns null, not an empty list, for any combination not listed here: an unknown
            // language, an unknown series, or Registers or CANopen on any series other than
            // GenesysPlus. Callers must check for null.
            // The AC series has one screen, its protection view (registered by
            // ResolveDynamicContainer.GetACAC), in every language and interface.
            if (eDCSeries == VirtualControlPanel.Products.Enums.ESeries.GenesysPlusAC)
            {
                // Copies the offline tabs into a new list so appending does not touch any other
                // list; with logging off the result is DeviceInterface, MultiModel, Protection.
                List<TabFunction> acTabs = new(GetOfflineTabs());
                // Built here rather than through GetFunctionality because the Protection key there
                // maps to the DC view; a new AC view is created on each call.
                acTabs.Add(new(new VirtualControlPanel.GUI.Views.AC.Protection.ProtectionView(), ProtectionlIcon, VirtualControlPanel.CrossPlatform.Enums.EView.Protection));
                return acTabs;
            }
            // The interface matters only for SCPI on Genesys and ZPlus. The GEN, Registers and
            // SDOPDO branches ignore it.
            switch (eLanguage)
            {
                case VirtualControlPanel.Products.Enums.ELanguage.SCPI:
                    //GenesysPlus SCPI
                    switch (eDCSeries)
                    {
                        case VirtualControlPanel.Products.Enums.ESeries.Genesys:
                            switch (eInterface)
                            {
                                case VirtualControlPanel.Products.Enums.EInterface.RS:
                                    return GetTabs(GenesysSCPIModelTabs);
                                case VirtualControlPanel.Products.Enums.EInterface.GPIB:
                                    return GetTabs(GenesysSCPIIEEEModelTabs);
                            }
                            // Any interface other than RS or GPIB falls back to the RS list.
                            return GetTabs(GenesysSCPIModelTabs);

                        case VirtualControlPanel.Products.Enums.ESeries.GenesysPlusDC:
                            // GenesysPlusDC with SCPI uses one list whatever the interface.
                            return GetTabs(GenesysPlusSCPIModelTabs);
                        case VirtualControlPanel.Products.Enums.ESeries.ZPlus:
                            switch (eInterface)
                            {
                                case VirtualControlPanel.Products.Enums.EInterface.RS:
                                    return GetTabs(ZPlusSCPIModelTabs);
                                case VirtualControlPanel.Products.Enums.EInterface.GPIB:
                                    return GetTabs(ZPlusSCPIIEEEModelTabs);
                            }
                            // As with Genesys, any interface other than RS or GPIB falls back to
                            // the ZPlus RS list.
                            return GetTabs(ZPlusSCPIModelTabs);
                        default:
                            return null;
                    }
                //GenesysPlus GEN
                case VirtualControlPanel.Products.Enums.ELanguage.GEN:
                    switch (eDCSeries)
                    {
                        case VirtualControlPanel.Products.Enums.ESeries.Genesys:
                            // GEN branches pick the list by series alone.
                            return GetTabs(GenesysGENModelTabs);
                        case VirtualControlPanel.Products.Enums.ESeries.GenesysPlusDC:
                            return GetTabs(GenesysPlusGENModelTabs);
                        case VirtualControlPanel.Products.Enums.ESeries.ZPlus:
                            return GetTabs(ZPlusGENModelTabs);
                        default:
                            return null;
                    }
                // Registers has a list only for GenesysPlusDC; every other series falls through to
                // the null return below.
                case VirtualControlPanel.Products.Enums.ELanguage.Registers:
                    switch (eDCSeries)
                    {
                        case VirtualControlPanel.Products.Enums.ESeries.GenesysPlusDC:
                            return GetTabs(GenesysPlusRegistersModelTabs);
                    }

                    return null;

                // SDOPDO likewise has a list only for GenesysPlusDC.
                case VirtualControlPanel.Products.Enums.ELanguage.SDOPDO:
                    switch (eDCSeries)
                    {
                        case VirtualControlPanel.Products.Enums.ESeries.GenesysPlusDC:
                            return GetTabs(GenesysPlusSDOModelTabs);
                    }
                    return null;
            }
            // Reached for any language value the switch does not name.
            return null;
        }

        /// <summary>
        /// Used by GetTabs and the AC branch, and open to callers. Each call returns a new list,
        /// but the TabFunction objects in it are the shared static ones.
        /// </summary>
        public IEnumerable<TabFunction> GetOfflineTabs()
        {
            return ResolveSeriesFunctionalities(OfflineTabs);
        }

        #endregion



        #endregion
        /*--------------------------------------------------------------*/

    }

}
