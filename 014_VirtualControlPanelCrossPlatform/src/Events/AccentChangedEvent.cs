/*
 * Event data carrying the accent name, fixed at construction.
 */
using System;

namespace VirtualControlPanel.CrossPlatform.Events {

	public class AccentChangedEvent : EventArgs {
		public string Name { get; private set; }

		public AccentChangedEvent (string Name) => this.Name = Name;
	}
}
