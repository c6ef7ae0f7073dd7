/*
 * Scripting event data carrying the instruction now executing, set once in the constructor.
 */
using System;
using VirtualControlPanel.CrossPlatform.Services.Scripting.Instructions;

namespace VirtualControlPanel.CrossPlatform.Events.Scripting {
    public class ExecutingStepEvent : EventArgs {
        public IInstruction Instruction { get; private set; }

        public ExecutingStepEvent ( IInstruction instruction ) => Instruction = instruction;
    }
}
