/*
 * Views the panel can show; DisplayViewEvent, ChangeTabEvent and
 * IDeviceFunctionality.SetDisplayTab carry these values, whose integers follow declaration order.
 */
namespace VirtualControlPanel.CrossPlatform.Enums {
	public enum EView {
		Sequencer,

		MultiModel,

		Waveform,

		Terminal,
		Control,

		DeviceInterface,
		Protection,
		AnalogProgramming,
		Miscellaneous,
		GlobalCommands,

		SlewRate,
		InternalResistance,
		ConstantPower,
		SAS,

		ActivityLog,

		Functionalities,
        Preference
	}

}
