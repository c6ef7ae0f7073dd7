/*
 * Supplies a fixed table of DynamicRegister entries in the GUI bootstrap namespace. Each entry
 * pairs a concrete type with an optional interface type, an ERegister mode and a boolean flag.
 * GetConstantRegisters builds the list on each call and returns it in the order written, so any
 * code that walks it sees the entries exactly as listed here. The class keeps no state of its own,
 * and the table does not change at run time.
 */
using System;
using System.Collections.Generic;
using FenleVik.CoreHelpers.BootstrapCore;
using FenleVik.CoreHelpers.Enums;
using VirtualControlPanel.CrossPlatform.AbstractInterfaces;
using VirtualControlPanel.GUI.Models.Workspace;
using VirtualControlPanel.GUI.Services.AppSetting;
using VirtualControlPanel.GUI.ViewModels.ActivityLog;
using VirtualControlPanel.GUI.ViewModels.FriendlyLogger;
using VirtualControlPanel.GUI.ViewModels.InitialSettings;
using VirtualControlPanel.GUI.ViewModels.KeywordNavigation;
using VirtualControlPanel.GUI.ViewModels.MultiModel;
using VirtualControlPanel.GUI.ViewModels.QuickBar;
using VirtualControlPanel.GUI.ViewModels.RegisterTree;
using VirtualControlPanel.GUI.ViewModels.Workspace;

namespace VirtualControlPanel.GUI.Bootstrap
{
    internal static class ResolveConstantContainer
    {
        /// <summary>
        /// Returns seventeen entries: one with ERegister.WithoutKey, fifteen with WithKey and one
        /// with Unity. Six name an interface type. The other eleven pass null, and the (Type) cast
        /// gives that null the Type type for overload resolution.
        /// </summary>
        public static IEnumerable<DynamicRegister> GetConstantRegisters()
        {
            // The trailing flag is true only for FriendlyLoggerViewModel, RegisterTreeViewModel
            // and KeywordNavigationViewModel; every other entry passes false.
            List<DynamicRegister> result = new List<DynamicRegister>()
            {
                new DynamicRegister( ERegister.WithoutKey , typeof(DeviceFunctionality), typeof(IDeviceFunctionality) , false  ),
                new DynamicRegister( ERegister.WithKey , typeof(MainWindow) , typeof(IMainWindow) , false  ),
                new DynamicRegister( ERegister.WithKey , typeof(AppPreferenceXmlResolver) , typeof(IAppPreferenceXml) , false  ),
                new DynamicRegister( ERegister.WithKey , typeof(FriendlyLoggerViewModel) , typeof(IFriendlyLogger) , true  ),
                new DynamicRegister( ERegister.WithKey , typeof(RegisterTreeViewModel) , typeof(IRegisterTree) , true  ),
                new DynamicRegister( ERegister.WithKey , typeof(KeywordNavigationViewModel) , typeof(IKeywordNavigation) , true  ),
                new DynamicRegister( ERegister.WithKey , typeof(InitialSettingsViewModel), (Type)null, false),
                new DynamicRegister( ERegister.WithKey , typeof(AppSettingsViewModel), (Type)null, false),
                new DynamicRegister( ERegister.WithKey , typeof(ManualConnectionViewModel), (Type)null, false),
                new DynamicRegister( ERegister.WithKey , typeof(AutoDetectViewModel), (Type)null, false),
                new DynamicRegister( ERegister.WithKey , typeof(DevicesTableViewModel) , (Type)null , false), 
                new DynamicRegister( ERegister.WithKey , typeof(MultiModelViewModel), (Type)null, false),
                new DynamicRegister( ERegister.WithKey , typeof(SimulatorViewModel), (Type)null, false),
                new DynamicRegister( ERegister.WithKey , typeof(WorkSpaceViewModel), (Type)null, false),
                new DynamicRegister( ERegister.WithKey , typeof(ActivityLogViewModel), (Type)null, false),
                new DynamicRegister( ERegister.WithKey , typeof(QuickBarViewModel) , (Type)null , false  ),
                new DynamicRegister( ERegister.Unity , typeof(FriendlyLoggerSettingsViewModel) , (Type)null , false  ),
            };


            // Each call returns a newly built list, so changes a caller makes through it do not
            // carry over to later calls.
            return result;
        }

    }
}
