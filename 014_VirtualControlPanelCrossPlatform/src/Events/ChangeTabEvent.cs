/*
 * Event data naming the EView to switch to, fixed at construction.
 */
using System;
using VirtualControlPanel.CrossPlatform.Enums;

namespace VirtualControlPanel.CrossPlatform.Events {

	public class ChangeTabEvent : EventArgs {
		public EView View { get; private set; }

		public ChangeTabEvent ( EView view ) => View = view;

	}
}
