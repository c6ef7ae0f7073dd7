/*
 * Event data saying whether the background overlay should be shown.
 */
using System;

namespace VirtualControlPanel.CrossPlatform.Events {
	public class OverlayBackgroundEvent : EventArgs {
		public bool Overlay { get; private set; }

		public OverlayBackgroundEvent (bool IsOverlay) => Overlay = IsOverlay;
	}
}
