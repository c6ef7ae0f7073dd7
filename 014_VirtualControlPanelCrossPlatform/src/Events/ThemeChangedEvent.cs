/*
 * Event data carrying the theme name, fixed at construction.
 */
using System;

namespace VirtualControlPanel.CrossPlatform.Events {
	public class ThemeChangedEvent : EventArgs {
		public string Name { get; private set; }

		public ThemeChangedEvent (string Name) => this.Name = Name;
	}
}
