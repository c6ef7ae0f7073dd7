/*
 * Event with no payload that signals a waveform has started.
 */
using System;

namespace VirtualControlPanel.CrossPlatform.Events {
	public class WaveformStartedEvent : EventArgs {
		public WaveformStartedEvent ( ) { }
	}
}
