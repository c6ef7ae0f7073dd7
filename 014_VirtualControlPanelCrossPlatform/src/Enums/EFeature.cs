/*
 * Device features the panel can address: protections, output values and modes, signals, global
 * commands, slew rate, internal resistance, constant power and SAS parameters. The members have no
 * explicit values, so each integer follows declaration order, and inserting a member shifts every
 * later value.
 */
namespace VirtualControlPanel.CrossPlatform.Enums {
	public enum EFeature {
		OVP,
		UVP,
		UVPD,
		UVL,
		FB,
		FBD,
		ClearFaults,

		Voltage,
		Current,
		Output,
		Control,
		Terminal,
		Waveform,
		Sequencer,
		ILC,

		Signal1,
		Signal2,
		OCL,

		ENA,
		ENAP,

		LocalRemote,
		PSOk,
		AnalogRange,
		AnalogMode,

		SOP,
		RST,
		LANRST,

		Temperature,

		FactoryReset,
		Blink,
		AutoRestart,
		SenseMode,
		BoolMode,
		AccessMode,
		Watchdog,

		Preload,

		SaveSetting,
		StoreSetting,

		DisplayState,
		DisplayFlash,
		DisplayTest,

		GlobalVoltage,
		GlobalCurrent,
		GlobalOutput,
		GlobalSave,
		GlobalRestore,
		GlobalReset,

		SlewRateMode,
		SlewRateVoltage,
		SlewRateCurrent,

		InternalResistanceState,
		InternalResistanceValue,

		ConstantPowerState,
		ConstantPowerValue,

		SASState,
		VoltageMaxPower,
		VoltageOpenCircuit,
		CurrentShorCircuit,
		CurrentMaxPower
	}
}
