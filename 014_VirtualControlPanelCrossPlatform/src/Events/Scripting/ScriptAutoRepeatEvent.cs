/*
 * Scripting event with no payload that signals an automatic repeat of the script.
 */
using System;

namespace VirtualControlPanel.CrossPlatform.Events.Scripting {
    public class ScriptAutoRepeatEvent : EventArgs {
        public ScriptAutoRepeatEvent ( ) { }
    }
}
