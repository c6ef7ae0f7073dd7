/*
 * Payload for ConnectionChangedEvent: whether the link is connected, whether multi-model mode
 * applies, and whether view switching should be avoided. Only the connection flag must be passed;
 * the other two default to false and stay settable.
 */
using System;

namespace VirtualControlPanel.CrossPlatform.Events.EventAggregator.EventArgs {
    public class ConnectionStatusEventArgs : System.EventArgs {
        public bool AvoidSwitching { get; set; }

        public bool IsConnected { get; set; }

        public bool IsMultiModelMode { get; set; }

        public ConnectionStatusEventArgs (bool isConnected, bool isMultiModelMode = false, bool avoidSwitching = false) {
            IsConnected = isConnected;
            IsMultiModelMode = isMultiModelMode;
            AvoidSwitching = avoidSwitching;
        }
    }

}
