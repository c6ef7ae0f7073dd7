/*
 * Waveform shapes: sine, linear, sawtooth, triangle and square.
 */
namespace VirtualControlPanel.CrossPlatform.Enums {

	public enum EWaveformFunction {
		Sine,

		Linear,

		Sawtooth,

		Triangle,

		Square
	}
}
