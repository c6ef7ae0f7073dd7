/*
 * Runs device traffic through two producer–consumer queues, each drained by its own thread.
 * OnMessageReady queues each batch under its sender key. The sending thread turns each message
 * into a routable message and passes it to MessageDispatcher for the actual I/O. It then pushes
 * the result to the answer queue, except data results, which are flushed at once. The answer
 * thread flushes the queued results. Processor failures come back through the dispatcher's
 * HandlingErrorHandler, and NotifyFailedProcessMessage then filters the sending queue and raises
 * FailedProcessMessageEvent on a new thread. HandleRequest offers a synchronous path that bypasses
 * both queues. StopEngine stops both consumers and waits for the threads.
 */
namespace VirtualControlPanel.DeviceAccess.ProducerConsumer
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using VirtualControlPanel.Communications.Interfaces;
    using VirtualControlPanel.DeviceAccess.Events;
    using VirtualControlPanel.DeviceAccess.InternalMessages;
    using VirtualControlPanel.DeviceAccess.PublicMessages;

    /// <summary>
    /// This class is the implementation of the method of sending messages and receiving answers.
    /// </summary>
    /// <remarks>
    /// <para>
    /// <list type="table">
    ///   <item>
    ///     <term>
    ///       Responsibility
    ///     </term>
    ///     <description>
    ///       This class is responsible to provide the way to send messages and receive answers.
    ///     </description>
    ///   </item>
    ///   <item>
    ///     <term>
    ///       Encapsulates
    ///     </term>
    ///     <description>
    ///       Encapsulates all message exchange functionality.
    ///     </description>
    ///   </item>
    ///   <item>
    ///     <term>
    ///       Collaborator
    ///     </term>
    ///     <description>
    ///       <list type="bullet">
    ///         <item>
    ///           <description>
    ///             Class <see cref="ProducerConsumerCore{T}"/>
    ///           </description>
    ///         </item>
    ///         <item>
    ///           <description>
    ///             Interface <see cref="IMessagesEngine"/>
    ///           </description>
    ///         </item>
    ///         <item>
    ///           <description>
    ///             Interface <see cref="VirtualControlPanel.Communications.Interfaces.IClient"/>
    ///           </description>
    ///         </item>
    ///         <item>
    ///           <description>
    ///             Class <see cref="FailedProcessMessageEventArgs"/>
    ///           </description>
    ///         </item>
    ///         <item>
    ///           <description>
    ///             Class <see cref="SendQueryMessage"/>
    ///           </description>
    ///         </item>
    ///         <item>
    ///           <description>
    ///             Class <see cref="SendSetMessage"/>
    ///           </description>
    ///         </item>
    ///         <item>
    ///           <description>
    ///             Class <see cref="DeviceProgramming.MessageDispatcher"/>
    ///           </description>
    ///         </item>
    ///       </list>
    ///     </description>
    ///   </item>
    /// </list>
    /// </para>
    /// </remarks>
    public class MessagesEngine: IMessagesEngine
    {
        #region Constants
        private const string SendingMessagesName = "SendingMessagesPC";
        private const string AnsweringMessagesName = "AnsweringMessagesPC";
        #endregion

        #region Readonly fields
        /// <summary>
        /// Each queue item is a key paired with a sequence. For sends the key is the sender key,
        /// and for answers it is a fresh Guid per result.
        /// </summary>
        private readonly ProducerConsumerCore<DeviceProgramming.ITimestampedMessage> answersQueue;
        private readonly ProducerConsumerCore<ISendMessage> sendingQueue;
        private readonly DeviceProgramming.MessageDispatcher messageDispatcher;
        #endregion

        #region Private fields
        private IClient client;
        /// <summary>
        /// Numbers set and query messages in creation order. It is shared by the sending thread and
        /// HandleRequest. Retest messages take no number.
        /// </summary>
        private int messageCounter;
        private CallBackFatalError fatalErrorCallBack;
        private List<System.Threading.Thread> threads;
        #endregion

        #region Protected fields
        protected Thread SendingMessagesConsumerThread;
        protected Thread AnsweringMessagesConsumerThread;
        #endregion

        #region Protected constants
        protected const int TimeOutReceiveMessage = 5000;
        #endregion

        #region Private constants
        private const int ThreadPollingPeriod = 50;
        #endregion

        #region Public events

        private FailedProcessMessageEventHandler failedProcessMessage;
        public event FailedProcessMessageEventHandler FailedProcessMessageEvent
        {
            add
            {
                this.failedProcessMessage += value;
            }
            remove
            {
                this.failedProcessMessage -= value;
            }
        }
        #endregion

        #region Constructor

        public MessagesEngine(IIOAccess iOAccess, IClient client)
        {
            this.sendingQueue = new ProducerConsumerCore<ISendMessage>();
            this.answersQueue = new ProducerConsumerCore<DeviceProgramming.ITimestampedMessage>();
            this.client = client;
            // The dispatcher is reset and its error handler attached before any thread starts, so
            // a failure on the first message is already reported.
            this.messageDispatcher = new DeviceProgramming.MessageDispatcher(iOAccess);
            this.messageDispatcher.ResetProcessors();
            this.messageDispatcher.HandlingErrorHandler += OnMessageHandlingError;
        }
        #endregion

        public void SetFatalErrorCallBackFunction(CallBackFatalError callBackWriteData)
        {
            this.fatalErrorCallBack = callBackWriteData;
        }

        #region Private methods
        /// <summary>
        /// Gets the list of threads used by this class.
        /// </summary>
        private List<System.Threading.Thread> GetThreads()
        {
            if(this.threads == null)
            {
                this.threads = new List<System.Threading.Thread>();
            }
            return this.threads;
        }

        private void WaitForThreads()
        {
            try
            {
                foreach(System.Threading.Thread item in this.GetThreads())
                {
                    // A stop asked from an answer callback runs on the answer thread itself, which
                    // ends once the callback returns; waiting for it here would never end.
                    while(item.IsAlive && item != System.Threading.Thread.CurrentThread)
                    {
                        System.Threading.Thread.Sleep(MessagesEngine.ThreadPollingPeriod);
                    }
                }
            }
            catch(Exception exception)
            {
                DeviceProgramming.DiagnosticLog.LogInfo(exception, Strings.StringTable.GetCachedString7());
            }
        }

        private DeviceProgramming.StateFlags SendMessagePair(KeyValuePair<Guid, DeviceProgramming.IRoutableMessage> messagePair)
        {
            DeviceProgramming.ITimestampedMessage result = messageDispatcher.ProcessMessage(messagePair);
            if(result != null)
            {
                // Data results are flushed on the sending thread. Other results go to the answer
                // queue, so validation runs on the answer thread while sending continues.
                if(result is DeviceProgramming.DataDispatcher)
                {
                    result.Flush();
                }
                else
                {
                    Guid answerKey = Guid.NewGuid();
                    KeyValuePair<Guid, DeviceProgramming.ITimestampedMessage> answerPair = new KeyValuePair<Guid, DeviceProgramming.ITimestampedMessage>(answerKey, result);
                    this.answersQueue.Producer(answerPair);
                }
            }
            // The returned flags are those of the message's route, which the processors may have
            // changed through FailAndNotify or FlushAndLog.
            return messagePair.Value.Route();
        }

        /// <summary>
        /// Start consume queue for a thread.
        /// </summary>
        public void StartConsume()
        {
            // The answer thread starts before the sending thread, so results the sender produces
            // always have a consumer. Both are recorded for WaitForThreads.
            this.AnsweringMessagesConsumerThread = new System.Threading.Thread(this.ConsumeAnswers);
            this.AnsweringMessagesConsumerThread.Name = Strings.StringTable.GetCachedString8();
            this.GetThreads().Add(this.AnsweringMessagesConsumerThread);
            this.AnsweringMessagesConsumerThread.Start();

            this.SendingMessagesConsumerThread = new System.Threading.Thread(this.ConsumeSendingMessages);
            this.SendingMessagesConsumerThread.Name = Strings.StringTable.GetCachedString9();
            this.GetThreads().Add(this.SendingMessagesConsumerThread);
            this.SendingMessagesConsumerThread.Start();
        }

        /// <summary>
        /// Consume queue
        /// </summary>
        /// <param name="queue">queue to be consumed.</param>
        /// <returns>
        /// The dictionary containing collection of message keys which share the same block token.
        /// </returns>

        private KeyValuePair<Guid, IEnumerable<objIPCObject>> ConsumeQueue<objIPCObject>(ProducerConsumerCore<objIPCObject> queue) where objIPCObject: IPCObject
        {
            return queue.Consume();
        }

        private DeviceProgramming.IRoutableMessage CreateRoutableMessage(ISendMessage message)
        {
            DeviceProgramming.IRoutableMessage message2Return = null;

            if(message is SendSetMessage)
            {
                // Set and query messages take the next counter value, so the first is numbered 1.
                message2Return = new DeviceProgramming.SetMessage((message as SendSetMessage), ++this.messageCounter);
            }
            else if(message is SendQueryMessage)
            {
                message2Return = new DeviceProgramming.QueryMessage((message as SendQueryMessage), ++this.messageCounter);
            }
            else if(message is DeviceProgramming.TestMessage)
            {
                message2Return = new DeviceProgramming.RetestMessage((message as DeviceProgramming.TestMessage));
            }

            // Any other message type yields null, and the sending loop then skips that message.
            return message2Return;
        }

        /// <summary>
        /// Deals with error occurred when sending one or more messages but receiving only one answer.
        /// </summary>
        /// <param name="key">token of block of messages</param>
        protected void ErrorHandling(Guid key)
        {
            this.NotifyFailedProcessMessage(key);
        }
        private bool IsSendingCanceled()
        {
            return this.sendingQueue.IsCanceled();
        }

        private bool IsAnsweringCanceled()
        {
            return this.answersQueue.IsCanceled();
        }
        /// <summary>
        /// Cancels the data queue pending consumer.
        /// </summary>
        private void StopConsumers()
        {
            this.sendingQueue.StopConsumer();
            this.answersQueue.StopConsumer();
        }

        private void OnMessageHandlingError(object sender, MessageHandlingErrorEventArgs args)
        {
            this.ErrorHandling(args.SenderKey);
        }
        #endregion

        #region Public members
        /// <summary>
        /// Starts the thread.
        /// </summary>
        public void StartEngine()
        {
            this.StartConsume();
        }

        /// <summary>
        /// Stops the thread.
        /// </summary>
        public void StopEngine()
        {
            this.Stop();
        }

        #endregion

        #region Private methods

        private void NotifyFailedProcessMessage(Guid senderKey)
        {
            // The sending queue is filtered by the failed sender key before subscribers hear of
            // the failure.
            this.sendingQueue.FilteredBy(senderKey);

            // The event runs on a new thread, so subscribers never run on the sending or answer
            // thread that detected the failure, and that thread continues without waiting for
            // them.
            new System.Threading.Thread(() => 
            {
                this.failedProcessMessage?.Invoke(this, new FailedProcessMessageEventArgs(senderKey));
            }).Start();
        }
        private bool Stop()
        {
            // The consumers are stopped first, so the loops leave their blocking Consume calls.
            // Only then are the threads waited on.
            this.StopConsumers();
            this.WaitForThreads();
            return true;
        }

        public void OnMessageReady(object sender, ProcessMessagesEventArgs args)
        {
            // Once either queue is canceled, new batches are dropped without any notice.
            if(!this.IsSendingCanceled() && !this.IsAnsweringCanceled())
            {
                KeyValuePair<Guid, IEnumerable<ISendMessage>> messages = new KeyValuePair<Guid, IEnumerable<ISendMessage>>(args.SenderKey, args.Messages);
                this.sendingQueue.Producer(messages);
            }
        }

        public IValidateReceivedMessage HandleRequest(ISendMessage message, Guid key)
        {
            DeviceProgramming.IRoutableMessage toRCumessage = CreateRoutableMessage(message);
            KeyValuePair<Guid, DeviceProgramming.IRoutableMessage> pairMessage = new KeyValuePair<Guid, DeviceProgramming.IRoutableMessage>(key, toRCumessage);
            // Runs on the caller's thread, outside the queues, and performs the I/O through the
            // dispatcher. Only a ResponseDispatcher result gives a validator. Data results, a null
            // result and any other result all yield null.
            DeviceProgramming.ResponseDispatcher object2ValidateReceived = messageDispatcher.ProcessMessage(pairMessage) as DeviceProgramming.ResponseDispatcher;
            if(null != object2ValidateReceived)
            {
                return object2ValidateReceived.GetValidator();
            }
            return null;

        }

        #endregion

        #region Thread loop methods
        /// <summary>
        /// This method consumes the queue containing answer messages.
        /// </summary>
        private void ConsumeAnswers()
        {
            while(true)
            {
                try
                {
                    KeyValuePair<Guid, IEnumerable<DeviceProgramming.ITimestampedMessage>> messagePair = this.ConsumeQueue<DeviceProgramming.ITimestampedMessage>(answersQueue);
                    foreach(DeviceProgramming.ITimestampedMessage answerToProcess in messagePair.Value)
                    {
                        // The cancel check runs before each answer is flushed, so a stop mid-batch
                        // leaves the remaining answers unflushed and ends the thread.
                        if(IsAnsweringCanceled()) return;
                        answerToProcess.Flush();
                    }
                }
                catch(OperationCanceledException)
                {
                    break;
                }
            }

        }
        /// <summary>
        /// This method consumes the queue containing messages to be sent.
        /// </summary>
        private void ConsumeSendingMessages()
        {
            while(true)
            {
                try
                {
                    KeyValuePair<Guid, IEnumerable<ISendMessage>> messagePair = this.ConsumeQueue<ISendMessage>(sendingQueue);
                    foreach(ISendMessage messageToSend in messagePair.Value)
                    {
                        // The same check on the sending side returns from the thread, leaving the
                        // rest of the batch unsent.
                        if(this.IsSendingCanceled()) return;
                        Guid key = messagePair.Key;
                        DeviceProgramming.IRoutableMessage runableMessage = this.CreateRoutableMessage(messageToSend);

                        // Before the send, a message carrying an EtherCAT address sets it on the
                        // client, when the client supports IEtherCATClient.
                        if(null != runableMessage && runableMessage.EtherCATAddress.HasValue)
                        {
                            IEtherCATClient EtherCatClient = this.client as IEtherCATClient;
                            if(null != EtherCatClient)
                            {
                                UInt32 etherCATAddress = runableMessage.EtherCATAddress.Value;
                                EtherCatClient.SetEtherCATAddress(etherCATAddress);
                            }
                        }

                        if(null != runableMessage)
                        {
                            try
                            {
                                KeyValuePair<Guid, DeviceProgramming.IRoutableMessage> runableMessagePair = new KeyValuePair<Guid, DeviceProgramming.IRoutableMessage>(key, runableMessage);
                                DeviceProgramming.StateFlags result = this.SendMessagePair(runableMessagePair);
                                // Inactive flags mean the message finished normally, and the loop
                                // moves on to the next message in the batch. Any other state stops
                                // the batch here. A completed state first requeues the message,
                                // through PrepareSendMessage and ProducerExpress, under the same
                                // key.
                                if(!result.IsInactive())
                                {
                                    if(result.IsCompleted())
                                    {
                                        DeviceProgramming.IRoutableMessage standardMessage = runableMessagePair.Value;
                                        if(standardMessage.Route().IsCompleted())
                                        {
                                            // This can be null, as for GEN messages, whose
                                            // processor does not override RouteRoutable.
                                            ISendMessage message2Rerun = messageDispatcher.PrepareSendMessage(standardMessage);
                                            this.sendingQueue.ProducerExpress(new KeyValuePair<Guid, ISendMessage>(key, message2Rerun));
                                        }
                                    }
                                    break;
                                }
                            }
                            catch(DeviceProgramming.CommandException)
                            {
                                // A CommandException, such as the one ProcessResponse throws for
                                // empty data, reports a failure for the key and drops the rest of
                                // the batch. The thread keeps running.
                                this.NotifyFailedProcessMessage(key);
                                break;
                            }
                            catch(Exception exception)
                            {
                                // Any other exception is logged and ends the sending thread.
                                DeviceProgramming.DiagnosticLog.LogInfo(exception, exception.Message);
                                this.fatalErrorCallBack?.Invoke();
                                return;
                            }
                        }
                    }
                }
                catch(OperationCanceledException)
                {
                    // The queue throws OperationCanceledException once consumers are stopped,
                    // which ends this thread normally.
                    break;
                }
            }
        }
        #endregion
    }
}
