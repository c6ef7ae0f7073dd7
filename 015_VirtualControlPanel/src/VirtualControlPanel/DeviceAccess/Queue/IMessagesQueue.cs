/*
 * Queue contract for outgoing ISendMessage objects, which can be inserted one at a time or as a
 * sequence through two InsertMessage overloads.
 */
using System.Collections.Generic;
using VirtualControlPanel.DeviceAccess.Events;
using VirtualControlPanel.DeviceAccess.PublicMessages;

namespace VirtualControlPanel.DeviceAccess.Queue
{
    public interface IMessagesQueue
    {
        void InsertMessage(ISendMessage message);

        void InsertMessage(IEnumerable<ISendMessage> messages);

        /// <summary>
        /// 通報Queue有Message需要送出
        /// </summary>
        event ProcessMessagesEventHandler ProcessMessagesEvent;
    }
}
