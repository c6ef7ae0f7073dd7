/*
 * Scripting event data carrying the delay instruction that has finished, set once in the
 * constructor.
 */
using System;
using VirtualControlPanel.CrossPlatform.Services.Scripting.Instructions;

namespace VirtualControlPanel.CrossPlatform.Events.Scripting {
    public class DelayStepDoneEvent : EventArgs {
        public IInstruction Instruction { get; private set; }

        public DelayStepDoneEvent ( IInstruction instruction ) => Instruction = instruction;
    }
}
