/*
 * Scripting event data for a finished command step: the instruction that ran and the message
 * received back for it, both set once in the constructor and read-only to handlers.
 */
using System;
using VirtualControlPanel.CrossPlatform.Services.Scripting.Instructions;
using VirtualControlPanel.DeviceAccess.PublicMessages;

namespace VirtualControlPanel.CrossPlatform.Events.Scripting {
    public class CommandStepDoneEvent : EventArgs {
        public IInstruction Instruction { get; private set; }

        public IReceivedMessage ReceivedMessage { get; private set; }

        public CommandStepDoneEvent ( IInstruction instruction, IReceivedMessage receivedMessage ) {
            Instruction = instruction;
            ReceivedMessage = receivedMessage;
        }
    }
}
