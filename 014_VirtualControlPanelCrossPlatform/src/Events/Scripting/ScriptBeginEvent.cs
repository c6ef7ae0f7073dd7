/*
 * Scripting event with no payload that signals the script has begun.
 */
using System;

namespace VirtualControlPanel.CrossPlatform.Events.Scripting {
    public class ScriptBeginEvent : EventArgs {
        public ScriptBeginEvent ( ) { }
    }
}
