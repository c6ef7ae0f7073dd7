/*
 * Contract for one script instruction: its type, Guid identity, Value and original text, plus a
 * writable result and result message.
 */
using System;
using VirtualControlPanel.CrossPlatform.Enums;

namespace VirtualControlPanel.CrossPlatform.Services.Scripting.Instructions;

public interface IInstruction
{
    EInstruction Type { get; }
    Guid Id { get; }
    string ResultMessage { get; set; }
    EInstructionResult Result { get; set; }

    string Value { get; }
    string OriginalInstruction { get; }
}
