/*
 * Event data for a unit status change: a message to send, close and reconnected flags, and a
 * main-connection choice. The constructor resets the message and both flags, and UseMainConnecion
 * stays at its default false.
 */
using System;
using VirtualControlPanel.DeviceAccess.PublicMessages;

namespace VirtualControlPanel.CrossPlatform.Events {
	public class UnitStatusEventArgs : EventArgs {
		public UnitStatusEventArgs () {
			Message = null;
			Close = false;
			Reconnected = false;
		}

		public bool UseMainConnecion { get; set; }

		public bool Reconnected { get; set; }

		public bool Close { get; set; }

		public ISendMessage Message { get; set; }
	}

}
