/*
 * Shared state for script instructions: a fixed kind, a new Guid for each instance, the text value
 * that subclasses set, and result fields the runner fills in after execution.
 */
using System;

using VirtualControlPanel.CrossPlatform.Enums;

namespace VirtualControlPanel.CrossPlatform.Services.Scripting.Instructions
{
    abstract class BaseInstruction : IInstruction
    {
        public BaseInstruction(EInstruction type)
        {
            Id = Guid.NewGuid();
            Type = type;
        }

        public EInstruction Type { get; }

        public Guid Id { get; }

        public string Value { get; protected set; }

        public string ResultMessage { get; set; }

        public EInstructionResult Result { get; set; }

        public string OriginalInstruction { get; internal set; }
    }
};
