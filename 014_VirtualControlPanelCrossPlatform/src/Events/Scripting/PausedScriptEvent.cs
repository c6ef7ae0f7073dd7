/*
 * Scripting event data for a paused script; Instruction holds whatever the caller passed as
 * nextInstruction.
 */
using System;
using VirtualControlPanel.CrossPlatform.Services.Scripting.Instructions;

namespace VirtualControlPanel.CrossPlatform.Events.Scripting {
    public class PausedScriptEvent : EventArgs {
        public IInstruction Instruction { get; private set; }

        public PausedScriptEvent ( IInstruction nextInstruction ) => Instruction = nextInstruction;
    }
}
