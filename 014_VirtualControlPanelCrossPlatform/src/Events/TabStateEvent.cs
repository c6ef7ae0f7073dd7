/*
 * Event data for a tab becoming active or inactive; a handler sets Refuse to decline, and
 * Succeeded is just its negation.
 */
using System;

namespace VirtualControlPanel.CrossPlatform.Events {
	public class TabStateEvent : EventArgs {
		public bool IsActive { get; private set; }

		public bool Refuse { get; set; } = false;

		public bool Succeeded => !Refuse;

		public TabStateEvent (bool IsActive) => this.IsActive = IsActive;
	}

}
