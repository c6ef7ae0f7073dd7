/*
 * Builds lists of DynamicRegister entries, one list per application profile. GetACDC returns the
 * main device access object under IDeviceAccess, two services paired with their interfaces, and a
 * long run of view models, mostly from the DC namespaces. GetACAC returns only the device access
 * object and the AC ProtectionViewModel. Each call builds a new list, so
 * AccessHelper.GetMainDeviceAccess is invoked on every call, and its result at that moment is what
 * ends up in the entry.
 */
using System.Collections.Generic;
using FenleVik.CoreHelpers.BootstrapCore;
using FenleVik.CoreHelpers.Enums;
using VirtualControlPanel.AccessManager;
using VirtualControlPanel.CrossPlatform.Services.RealTimeChart;
using VirtualControlPanel.CrossPlatform.Services.WavefornTable;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.GUI.ViewModels.AC.Protection;
using VirtualControlPanel.GUI.ViewModels.DC.AnalogPrograming.GenesysPlus;
using VirtualControlPanel.GUI.ViewModels.DC.AnalogPrograming.ZPlus;
using VirtualControlPanel.GUI.ViewModels.DC.ChartSelection;
using VirtualControlPanel.GUI.ViewModels.DC.Control;
using VirtualControlPanel.GUI.ViewModels.DC.ConstantPower;
using VirtualControlPanel.GUI.ViewModels.DC.ConstantPower.GenesysPlus;
using VirtualControlPanel.GUI.ViewModels.DC.GlobalCommands;
using VirtualControlPanel.GUI.ViewModels.DC.InternalResistance;
using VirtualControlPanel.GUI.ViewModels.DC.InternalResistance.GenesysPlus;
using VirtualControlPanel.GUI.ViewModels.DC.Miscellaneous.Genesys;
using VirtualControlPanel.GUI.ViewModels.DC.Miscellaneous.GenesysPlus;
using VirtualControlPanel.GUI.ViewModels.DC.Miscellaneous.ZPlus;
using VirtualControlPanel.GUI.ViewModels.DC.Protection.Genesys;
using VirtualControlPanel.GUI.ViewModels.DC.Protection.GenesysPlus;
using VirtualControlPanel.GUI.ViewModels.DC.Protection.ZPlus;
using VirtualControlPanel.GUI.ViewModels.DC.SAS;
using VirtualControlPanel.GUI.ViewModels.DC.Sequencer;
using VirtualControlPanel.GUI.ViewModels.DC.Sequencer.GenesysPlus;
using VirtualControlPanel.GUI.ViewModels.DC.Sequencer.ZPlus;
using VirtualControlPanel.GUI.ViewModels.DC.SlewRate.GenesysPlus;
using VirtualControlPanel.GUI.ViewModels.DC.Waveform;
using VirtualControlPanel.GUI.ViewModels.Terminal;

namespace VirtualControlPanel.GUI.Bootstrap;

/// <summary>
/// Holds no state; both methods return a fully built List, so the result can be enumerated more
/// than once without rebuilding it.
/// </summary>
internal static class ResolveDynamicContainer
{
    /// <summary>
    /// Each entry gives a lifetime, then a type or object, then optionally an interface type; the
    /// view model entries name no interface.
    /// </summary>
    internal static IEnumerable<DynamicRegister> GetACDC()
    {
        var types = new List<DynamicRegister>();

        // ERegister.Instance is the only entry taking an object instead of a type; the lookup runs
        // here, while the list is being built.
        types.Add(new DynamicRegister(ERegister.Instance, AccessHelper.GetMainDeviceAccess(), typeof(IDeviceAccess)));
        
        // Concrete type comes first and interface second, the same order as the object and
        // interface in the Instance entry above.
        types.Add(new DynamicRegister(ERegister.Transient, typeof(ChartRepository), typeof(IChartRepository)));
        types.Add(new DynamicRegister(ERegister.Transient, typeof(WaveformTableService), typeof(IWaveformTableService)));

        // ViewModels
        types.Add(new DynamicRegister(ERegister.Transient, typeof(LineChartViewModel)));
        types.Add(new DynamicRegister(ERegister.Transient, typeof(SequencerRealTimeChartViewModel)));
        types.Add(new DynamicRegister(ERegister.Transient, typeof(ControlViewModel)));

        // From here, blank lines separate feature groups; where a feature has variants, they are
        // told apart by a family prefix such as GenesysPlus, ZPlus or Genesys and by SCPI,
        // Registers or GEN, often alongside that feature's chart view model.
        types.Add(new DynamicRegister(ERegister.Transient, typeof(GenesysPlusSCPIConstantPowerViewModel)));
        types.Add(new DynamicRegister(ERegister.Transient, typeof(GenesysPlusRegistersConstantPowerViewModel)));
        types.Add(new DynamicRegister(ERegister.Transient, typeof(ConstantPowerChartViewModel)));

        // One of three view model entries marked Singleton, with AddOrEditInstrcutionViewModel and
        // ChartSelectionViewModel; every other view model in this list is Transient.
        types.Add(new DynamicRegister(ERegister.Singleton, typeof(CreateWaveSettingViewModel)));
        types.Add(new DynamicRegister(ERegister.Transient, typeof(WaveformRealTimeChartViewModel)));
        types.Add(new DynamicRegister(ERegister.Transient, typeof(TotalWaveformChartViewModel)));
        types.Add(new DynamicRegister(ERegister.Transient, typeof(CreateWaveChartViewModel)));
        types.Add(new DynamicRegister(ERegister.Transient, typeof(WaveformViewModel)));

        types.Add(new DynamicRegister(ERegister.Transient, typeof(GenesysPlusRegistersSequencerViewModel)));
        types.Add(new DynamicRegister(ERegister.Transient, typeof(GenesysPlusSCPISequencerViewModel)));
        types.Add(new DynamicRegister(ERegister.Transient, typeof(ZPlusSCPISequencerViewModel)));
        types.Add(new DynamicRegister(ERegister.Transient, typeof(SequencerChartViewModel)));

        types.Add(new DynamicRegister(ERegister.Singleton, typeof(AddOrEditInstrcutionViewModel)));
        types.Add(new DynamicRegister(ERegister.Transient, typeof(ScriptingTerminalViewModel)));
        types.Add(new DynamicRegister(ERegister.Transient, typeof(TerminalViewModel)));
        types.Add(new DynamicRegister(ERegister.Transient, typeof(SimpleTerminalViewModel)));

        types.Add(new DynamicRegister(ERegister.Transient, typeof(GenesysPlusSCPISlewRateViewModel)));
        types.Add(new DynamicRegister(ERegister.Transient, typeof(GenesysPlusRegistersSlewRateViewModel)));

        types.Add(new DynamicRegister(ERegister.Transient, typeof(ZPlusGENProtectionViewModel)));
        types.Add(new DynamicRegister(ERegister.Transient, typeof(ZPlusSCPIProtectionViewModel)));

        types.Add(new DynamicRegister(ERegister.Transient, typeof(GenesysPlusSCPIProtectionViewModel)));
        types.Add(new DynamicRegister(ERegister.Transient, typeof(GenesysPlusRegistersProtectionViewModel)));
        types.Add(new DynamicRegister(ERegister.Transient, typeof(GenesysPlusGENProtectionViewModel)));

        types.Add(new DynamicRegister(ERegister.Transient, typeof(GenesysSCPIProtectionViewModel)));
        types.Add(new DynamicRegister(ERegister.Transient, typeof(GenesysGENProtectionViewModel)));

        types.Add(new DynamicRegister(ERegister.Transient, typeof(GenesysSCPIMiscellaneousViewModel)));
        types.Add(new DynamicRegister(ERegister.Transient, typeof(GenesysGENMiscellaneousViewModel)));

        types.Add(new DynamicRegister(ERegister.Transient, typeof(GenesysPlusGENMiscellaneousViewModel)));
        types.Add(new DynamicRegister(ERegister.Transient, typeof(GenesysPlusRegistersMiscellaneousViewModel)));
        types.Add(new DynamicRegister(ERegister.Transient, typeof(GenesysPlusSCPIMiscellaneousViewModel)));

        types.Add(new DynamicRegister(ERegister.Transient, typeof(ZPlusSCPIMiscellaneousViewModel)));
        types.Add(new DynamicRegister(ERegister.Transient, typeof(ZPlusGENMiscellaneousViewModel)));

        types.Add(new DynamicRegister(ERegister.Transient, typeof(GenesysPlusRegistersInternalResistanceViewModel)));
        types.Add(new DynamicRegister(ERegister.Transient, typeof(GenesysPlusSCPIInternalResistanceViewModel)));
        types.Add(new DynamicRegister(ERegister.Transient, typeof(InternalResistanceChartViewModel)));

        // Analog programing exists for GenesysPlus in all three protocol forms, and for ZPlus only
        // in GEN and SCPI.
        types.Add(new DynamicRegister(ERegister.Transient, typeof(GenesysPlusGENAnalogProgramingViewModel)));
        types.Add(new DynamicRegister(ERegister.Transient, typeof(GenesysPlusRegistersAnalogProgramingViewModel)));
        types.Add(new DynamicRegister(ERegister.Transient, typeof(GenesysPlusSCPIAnalogProgramingViewModel)));

        types.Add(new DynamicRegister(ERegister.Transient, typeof(ZPlusGENAnalogProgramingViewModel)));
        types.Add(new DynamicRegister(ERegister.Transient, typeof(ZPlusSCPIAnalogProgramingViewModel)));

        // Global commands has a single view model with no family or protocol variants.
        types.Add(new DynamicRegister(ERegister.Transient, typeof(GlobalCommandsViewModel)));

        types.Add(new DynamicRegister(ERegister.Transient, typeof(SASViewModel)));
        types.Add(new DynamicRegister(ERegister.Transient, typeof(SASChartViewModel)));

        // Singleton like CreateWaveSettingViewModel; as the last entry, it is also the last
        // element the caller enumerates.
        types.Add(new DynamicRegister(ERegister.Singleton, typeof(ChartSelectionViewModel)));

        return types;
    }
    
    /// <summary>
    /// Minimal AC profile: none of the DC view models, chart services or waveform services from
    /// GetACDC are in this set.
    /// </summary>
    internal static IEnumerable<DynamicRegister> GetACAC()
    {
        var types = new List<DynamicRegister>();

        // Same Instance entry as in GetACDC, fetched again when this list is built.
        types.Add(new DynamicRegister(ERegister.Instance, AccessHelper.GetMainDeviceAccess(), typeof(IDeviceAccess)));

        // Resolves to the AC.Protection class; the DC protection view models all carry family and
        // protocol prefixes, so the short name does not clash.
        types.Add(new DynamicRegister(ERegister.Transient, typeof(ProtectionViewModel)));

        return types;
    }
}
