/*
 * Scripting event with no payload that signals the script is complete.
 */
using System;

namespace VirtualControlPanel.CrossPlatform.Events.Scripting {
    public class ScriptCompleteEvent : EventArgs {
        public ScriptCompleteEvent ( ) { }
    }
}
