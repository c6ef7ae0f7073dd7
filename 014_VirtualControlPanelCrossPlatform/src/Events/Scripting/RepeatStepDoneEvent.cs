/*
 * Scripting event data for one pass of a repeat step: the instruction, the target id, the current
 * iteration, and the total number of iterations read from the instruction.
 */
using System;
using VirtualControlPanel.CrossPlatform.Services.Scripting.Instructions;

namespace VirtualControlPanel.CrossPlatform.Events.Scripting {
    public class RepeatStepDoneEvent : EventArgs {
        public int TotalIteration { get; private set; }

        public int CurrentIteration { get; private set; }

        public IInstruction Instruction { get; private set; }

        public Guid TargerId { get; private set; } = Guid.Empty;

        public RepeatStepDoneEvent ( IInstruction instruction, Guid targetId, int currentIteration ) {
            CurrentIteration = currentIteration;

            // This uses an as-cast, so any instruction that is not a RepeatInstruction becomes
            // null and reading Repeat throws a NullReferenceException; callers must pass a
            // RepeatInstruction.
            TotalIteration = ( instruction as RepeatInstruction ).Repeat;

            Instruction = instruction;
            TargerId = targetId;
        }
    }
}
