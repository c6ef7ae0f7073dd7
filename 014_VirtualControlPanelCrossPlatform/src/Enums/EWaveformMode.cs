/*
 * Selects whether a waveform drives voltage or current.
 */
namespace VirtualControlPanel.CrossPlatform.Enums {
	public enum EWaveformMode {
		Voltage,
		Current
	}
}
