/*
 * Event data with no payload; raising the event is the whole signal.
 */
using System;

namespace VirtualControlPanel.CrossPlatform.Events {
    public class ScriptValueEditEvent : EventArgs {
        public ScriptValueEditEvent ( ) { }
    }
}
