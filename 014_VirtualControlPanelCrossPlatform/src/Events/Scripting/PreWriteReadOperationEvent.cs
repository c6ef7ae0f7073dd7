/*
 * Scripting event data raised before a write or read: the outgoing message and the instruction it
 * belongs to, both set once in the constructor.
 */
using System;
using VirtualControlPanel.CrossPlatform.Services.Scripting.Instructions;
using VirtualControlPanel.DeviceAccess.PublicMessages;

namespace VirtualControlPanel.CrossPlatform.Events.Scripting {
    public class PreWriteReadOperationEvent : EventArgs {
        public IMessage Message { get; private set; }

        public IInstruction Instruction { get; private set; }

        public PreWriteReadOperationEvent ( IInstruction instruction, IMessage message ) {
            Message = message;
            Instruction = instruction;
        }
    }
}
