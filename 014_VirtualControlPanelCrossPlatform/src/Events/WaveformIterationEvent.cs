/*
 * Event data reporting waveform progress: the current counter, the total iterations, and an
 * IsInfinity flag that is false unless passed.
 */
using System;

namespace VirtualControlPanel.CrossPlatform.Events {
	public class WaveformIterationEvent : EventArgs {
		public int Iterations { get; private set; }

		public int Counter { get; private set; }

		public bool IsInfinity { get; private set; }

		public WaveformIterationEvent ( int counter, int Iterations, bool isInfinity = false ) {
			Counter = counter;
			this.Iterations = Iterations;
			IsInfinity = isInfinity;
		}
	}

}
