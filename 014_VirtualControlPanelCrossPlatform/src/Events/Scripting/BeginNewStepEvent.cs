/*
 * Scripting event data carrying the instruction whose step is beginning, set once in the
 * constructor.
 */
using System;
using VirtualControlPanel.CrossPlatform.Services.Scripting.Instructions;

namespace VirtualControlPanel.CrossPlatform.Events.Scripting {
    public class BeginNewStepEvent : EventArgs {
        public IInstruction Instruction { get; private set; }

        public BeginNewStepEvent ( IInstruction instruction ) => Instruction = instruction;
    }
}
