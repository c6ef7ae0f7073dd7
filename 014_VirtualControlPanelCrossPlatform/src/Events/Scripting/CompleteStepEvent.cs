/*
 * Scripting event data carrying the instruction whose step completed, set once in the constructor.
 */
using System;
using VirtualControlPanel.CrossPlatform.Services.Scripting.Instructions;

namespace VirtualControlPanel.CrossPlatform.Events.Scripting {
    public class CompleteStepEvent : EventArgs {
        public IInstruction Instruction { get; private set; }

        public CompleteStepEvent ( IInstruction instruction ) => Instruction = instruction;
    }
}
