/*
 * Command step that keeps its raw text in Value, which the runner sends to the device; ToString
 * drops internal register syntax for display only.
 */
using VirtualControlPanel.CrossPlatform.Enums;
using VirtualControlPanel.CrossPlatform.Helpers;

namespace VirtualControlPanel.CrossPlatform.Services.Scripting.Instructions
{
    class CommandInstruction : BaseInstruction
    {
        public CommandInstruction(string command) : base(EInstruction.Command)
        {
            Value = command;
        }

        public override string ToString()
        {
            return Value.StripInternalRegisterSyntax();
        }
    }
}
