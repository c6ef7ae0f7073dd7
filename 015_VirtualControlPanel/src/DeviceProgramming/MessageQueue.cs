using System;
using System.Threading;
using System.Collections.Generic;
using VirtualControlPanel.DeviceAccess.Events;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.DeviceAccess.Queue;

namespace DeviceProgramming
{
    /// <summary>
    /// Class that holds the messages to be processed and call the event <c>ProcessMessagesEvent</c>.
    /// 
    /// One instance of this type with be assigned for each instance of <c>BaseAccess</c>.
    /// </summary>
    internal class MessageQueue : IMessagesQueue
    {
        /// <summary>
        /// Responsible for putting it on hold while the list is being populated.
        /// </summary>
        private Mutex _Mutex = new Mutex();

        /// <summary>
        /// Stored messages GUID of respective <c>BaseAccess</c>.
        /// This is bound to the event.
        /// </summary>
        private readonly Guid _guid;

        /// <summary>
        /// Stored messages list of each respective <c>BaseAccess</c>.
        /// </summary>
        private List<ISendMessage> _messages;

        /// <summary>
        /// This constructor associates the GUID.
        /// </summary>
        /// <param name="GuidValue">GUID Value to be assigned.</param>
        public MessageQueue(Guid GuidValue)
        {
            this._guid = GuidValue;
        }

        /// <summary>
        /// The mutex is created with the queue, so two threads never make one each.
        /// </summary>
        private Mutex MessagesMutex
        {
            get
            {
                if (this._Mutex == null)
                {
                    this._Mutex = new Mutex();
                }

                return this._Mutex;
            }
        }

        private List<ISendMessage> Messages
        {
            get
            {
                if (this._messages == null)
                {
                    this._messages = new List<ISendMessage>();
                }
                return this._messages;
            }
        }

        /// <summary>
        /// Inserts message in the processing queue.
        /// </summary>
        /// <param name="message">Message to process.</param>
        public void InsertMessage(ISendMessage message)
        {
            // Mutex is reentrant, so the nested WaitOne in Update succeeds on the same thread;
            // each WaitOne must be matched by a ReleaseMutex on that thread.
            this.MessagesMutex.WaitOne();
            try
            {
                this.BulkInsert(message);
                this.Update();
            }
            finally
            {
                this.MessagesMutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Inserts message , that are already in a list, in the processing queue.
        /// </summary>
        /// <param name="messages">List of messages to process.</param>
        public void InsertMessage(IEnumerable<ISendMessage> messages)
        {
            this.MessagesMutex.WaitOne();
            try
            {
                foreach (ISendMessage message in messages)
                {
                    this.BulkInsert(message);
                }
                // All messages in the batch go to subscribers in one event call.
                this.Update();
            }
            finally
            {
                this.MessagesMutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Call the processing event and empties the list.
        /// </summary>
        private void Update()
        {
            this.MessagesMutex.WaitOne();
            try
            {
                // Subscribers get the live list, which is cleared once the event returns or throws;
                // a handler that keeps the reference later sees it empty and must copy what it needs.
                this.CallProcessEvent(this._guid, this.Messages);
            }
            finally
            {
                this.Messages.Clear();
                this.MessagesMutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// This method validates and inserts in processing queue.
        /// </summary>
        /// <param name="item">Message to insert into processing queue.</param>
        private void BulkInsert(ISendMessage item)
        {
            // Null messages are dropped without error.
            if (item == null)
            {
                return;
            }

            if (item != null)
            {
                this.Messages.Add(item);
            }
        }

        /// <summary>
        /// This method handles the event call.
        /// </summary>
        /// <param name="Guid">GUID to identify the respective <c>BaseAccess</c></param>
        /// <param name="messages">Messages to bind.</param>
        private void CallProcessEvent(Guid Guid, IEnumerable<ISendMessage> messages)
        {
            // With no subscriber, the messages are still cleared afterwards and are lost.
            this.ProcessMessagesEvent?.Invoke(this, new ProcessMessagesEventArgs(Guid, messages));
        }

        /// <summary>
        /// Iteractive method to bind and unbind to the event.
        /// </summary>
        public event ProcessMessagesEventHandler ProcessMessagesEvent;
    }
}
