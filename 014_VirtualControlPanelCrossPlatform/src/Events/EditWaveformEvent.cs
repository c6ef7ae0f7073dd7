/*
 * Event data for editing a waveform: the number of the waveform and the function to apply to it,
 * both set once in the constructor.
 */
using System;
using VirtualControlPanel.CrossPlatform.Models.Waveform;

namespace VirtualControlPanel.CrossPlatform.Events {

	public class EditWaveformEvent : EventArgs {
		public IWaveformFunction Function { get; private set; }

		public int WaveformNumber { get; private set; }

		public EditWaveformEvent ( int waveformNumber, IWaveformFunction function ) {
			Function = function;
			WaveformNumber = waveformNumber;
		}
	}
}
