/*
 * Payload for ProgressBarEvent naming the background operation (EBackgroundStatus) under way; it
 * is read-only after construction.
 */
using System;
using VirtualControlPanel.CrossPlatform.Enums;

namespace VirtualControlPanel.CrossPlatform.Events.EventAggregator.EventArgs {
    public class ProgressBarEventArgs : System.EventArgs {

        public EBackgroundStatus BackgroundStatus { get; private set; }

        public ProgressBarEventArgs ( EBackgroundStatus BackgroundStatus ) => this.BackgroundStatus = BackgroundStatus;

    }
}
