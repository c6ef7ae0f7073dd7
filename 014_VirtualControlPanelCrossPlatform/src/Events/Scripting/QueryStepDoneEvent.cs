/*
 * Scripting event data for a finished query step: the instruction that ran and the message
 * received in reply, both set once in the constructor and read-only to handlers.
 */
using System;
using VirtualControlPanel.CrossPlatform.Services.Scripting.Instructions;
using VirtualControlPanel.DeviceAccess.PublicMessages;

namespace VirtualControlPanel.CrossPlatform.Events.Scripting {
    public class QueryStepDoneEvent : EventArgs {
        public IInstruction Instruction { get; private set; }

        public IReceivedMessage ReceivedMessage { get; private set; }

        public QueryStepDoneEvent ( IInstruction instruction, IReceivedMessage receivedMessage ) {
            Instruction = instruction;
            ReceivedMessage = receivedMessage;
        }
    }
}
