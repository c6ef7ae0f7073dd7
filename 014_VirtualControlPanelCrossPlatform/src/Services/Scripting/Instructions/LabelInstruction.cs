/*
 * Named jump target: the runner maps its Value text to this step's index, so a repeat step can
 * move execution back to it.
 */
using System;
using VirtualControlPanel.CrossPlatform.Enums;

namespace VirtualControlPanel.CrossPlatform.Services.Scripting.Instructions
{
    class LabelInstruction : BaseInstruction
    {
        public LabelInstruction(string label) : base(EInstruction.Label)
        {
            Value = label;
        }

        public Guid TargetId { get; set; } = Guid.Empty;
        public override string ToString()
        {
            return Value;
        }
    }
}
