/*
 * Exception with no extra data, for an empty waveform.
 */
using System;

namespace VirtualControlPanel.CrossPlatform.Exceptions {
    public class EmptyWaveformException : Exception {
        public EmptyWaveformException ( ) { }
    }
}
