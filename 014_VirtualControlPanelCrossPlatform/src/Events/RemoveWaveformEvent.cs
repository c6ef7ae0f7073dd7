/*
 * Event data naming the number of the waveform to remove.
 */
using System;

namespace VirtualControlPanel.CrossPlatform.Events {

	public class RemoveWaveformEvent : EventArgs {
		public int WaveformNumber { get; private set; }

		public RemoveWaveformEvent ( int waveformNumber ) => WaveformNumber = waveformNumber;
	}
}
