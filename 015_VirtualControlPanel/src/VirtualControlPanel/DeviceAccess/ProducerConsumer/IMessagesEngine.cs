/*
 * Message engine with start and stop calls. HandleRequest maps an ISendMessage and a Guid key to
 * an IValidateReceivedMessage, fatal errors go to the registered CallBackFatalError, and failures
 * raise FailedProcessMessageEvent.
 */
using System;
using VirtualControlPanel.DeviceAccess.Events;
using VirtualControlPanel.DeviceAccess.InternalMessages;
using VirtualControlPanel.DeviceAccess.PublicMessages;

namespace VirtualControlPanel.DeviceAccess.ProducerConsumer
{
    public interface IMessagesEngine
    {
        void StartEngine();
        void StopEngine();
        IValidateReceivedMessage HandleRequest(ISendMessage message, Guid key);
        void SetFatalErrorCallBackFunction(CallBackFatalError callBackWriteData);

        void OnMessageReady(object sender, ProcessMessagesEventArgs messages);
        event FailedProcessMessageEventHandler FailedProcessMessageEvent;
    }
}
