/*
 * Scripting event data for resuming a script, carrying the instruction passed at construction.
 */
using System;
using VirtualControlPanel.CrossPlatform.Services.Scripting.Instructions;

namespace VirtualControlPanel.CrossPlatform.Events.Scripting {
    public class ScriptContinueEvent : EventArgs {
        public IInstruction Instruction { get; }

        public ScriptContinueEvent (IInstruction instruction) => Instruction = instruction;
    }
}
