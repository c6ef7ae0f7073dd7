/*
 * Scripting event data for a canceled script, carrying the instruction passed at cancellation.
 */
using System;
using VirtualControlPanel.CrossPlatform.Services.Scripting.Instructions;

namespace VirtualControlPanel.CrossPlatform.Events.Scripting {
    public class ScriptCanceledEvent : EventArgs {
        public IInstruction Instruction { get; private set; }

        public ScriptCanceledEvent ( IInstruction instruction ) => Instruction = instruction;
    }
}
