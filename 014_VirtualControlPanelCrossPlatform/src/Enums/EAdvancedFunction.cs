/*
 * Advanced device functions, with None as the no-selection value.
 */
namespace VirtualControlPanel.CrossPlatform.Enums {
	public enum EAdvancedFunction {
		InternalResistance,
		ConstantPower,
		AnalogProgramming,
		SlewRate,
		Sequencer,
		None
	}
}
