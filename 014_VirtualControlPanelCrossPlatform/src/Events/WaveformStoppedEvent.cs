/*
 * Event with no payload that signals a waveform has stopped.
 */
using System;

namespace VirtualControlPanel.CrossPlatform.Events {
	public class WaveformStoppedEvent : EventArgs {
		public WaveformStoppedEvent ( ) { }
	}
}
