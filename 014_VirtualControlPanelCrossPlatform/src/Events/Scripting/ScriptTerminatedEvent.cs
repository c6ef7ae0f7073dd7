/*
 * Scripting event with no payload that signals the script was terminated.
 */
using System;

namespace VirtualControlPanel.CrossPlatform.Events.Scripting {
    public class ScriptTerminatedEvent : EventArgs{
        public ScriptTerminatedEvent ( ) { }
    }
}
