/*
 * Scripting event with no payload that signals a wait step has ended.
 */
using System;

namespace VirtualControlPanel.CrossPlatform.Events.Scripting {
    public class WaitStepOverEvent : EventArgs {
        public WaitStepOverEvent ( ) { }
    }
}
