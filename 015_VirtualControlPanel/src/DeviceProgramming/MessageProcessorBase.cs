/*
 * Base class for the protocol processors. It holds the shared send pacing, reply reading, result
 * wrapping and error event that subclasses combine in their routing methods. SendData sleeps as
 * needed and writes ASCII text. It then records the time and the gap that the next send must
 * honor. ReadResponse polls the port and accumulates text until the subclass's Terminator arrives
 * or no bytes come for ReceiveTimeoutMs. CreateResult turns the answer or its absence into a
 * ResponseDispatcher or DataDispatcher and stamps both times. FailAndNotify marks the message
 * state and raises messageProcessError, which MessageDispatcher forwards upward.
 */
namespace DeviceProgramming
{
    using System;
    using System.Text;
    using System.Threading;
    using VirtualControlPanel.DeviceAccess;
    using VirtualControlPanel.DeviceAccess.Events;

    /// <summary>
    /// This class is the implementation of message sending/receiving handling for register 
    /// messages.
    /// </summary>
    /// <remarks>
    /// <para>
    /// <list type="table">
    ///   <item>
    ///     <term>
    ///       Responsibility
    ///     </term>
    ///     <description>
    ///        This class is responsible to provide implementation of message sending/receiving 
    ///        handling for register messages.
    ///     </description>
    ///   </item>
    ///   <item>
    ///     <term>
    ///       Encapsulates
    ///     </term>
    ///     <description>
    ///       Encapsulates the register message handling.
    ///     </description>
    ///   </item>
    ///   <item>
    ///     <term>
    ///       Collaborators
    ///     </term>
    ///     <description>
    ///       Interface <see cref="IMessageRouter"/>.
    ///     </description>
    ///   </item>
    /// </list>
    /// </para>
    /// </remarks>
    internal abstract class MessageProcessorBase : IMessageRouter
    {
        #region Protected constants
        /// <summary>
        /// Must be set by the subclass. ReadResponse compares the last accumulated character
        /// against it, so its default of '\0' would only match a trailing NUL.
        /// </summary>
        protected char Terminator;
        /// <summary>
        /// ReadResponse gives up after this many milliseconds pass with no new bytes. The timer
        /// restarts on every chunk received.
        /// </summary>
        protected const int ReceiveTimeoutMs = 5000;
        protected const int FlushDelayMs = 1000;
        #endregion
        #region Protected fields
        protected IIOAccess IoAccess;
        #endregion
        #region Private fields
        /// <summary>
        /// Together these two fields carry the pacing from one SendData call to the next. The gap
        /// given to one send is enforced before the following one.
        /// </summary>
        private DateTime lastSendTime;
        private int timeBetweenMessages;
        private MessageProcessErrorEventHandler messageProcessError;
        #endregion

        #region Constructor
        public MessageProcessorBase(IIOAccess ioAccess)
        {
            IoAccess = ioAccess;
            Reset();
        }
        #endregion

        #region Public abstract method

        public abstract ITimestampedMessage RouteSetMessage(SetMessage message, Guid senderKey);
        public abstract ITimestampedMessage RouteQueryMessage(QueryMessage message, Guid senderKey);
        #endregion

        #region Public virtual members

        public virtual ITimestampedMessage RouteResponse(RetestMessage message, Guid senderKey)
        {
            return null;
        }
        public virtual VirtualControlPanel.DeviceAccess.PublicMessages.ISendMessage RouteRoutable(IRoutableMessage message)
        {
            return null;
        }

        #endregion

        #region Protected static methods
        /// <summary>
        /// Sleeps current thread for specific period.
        /// </summary>
        /// <param name="delayPeriod">Thread suspend period</param>
        protected static void SleepMs(int delayPeriod)
        {
            if(delayPeriod > 0)
            {
                Thread.Sleep(delayPeriod);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Gets pre send delay period.
        /// </summary>
        /// <returns>Pre send delay period</returns>
        private double GetPreSendDelay()
        {
            // Returns the part of the required gap not yet elapsed. For example, with
            // timeBetweenMessages 200 and 50 ms since the last send, it returns 150. Once 200 ms
            // or more have passed it returns 0.
            double ellapsedTime = (DateTime.Now - this.lastSendTime).TotalMilliseconds;
            int min = 0;
            if(ellapsedTime < this.timeBetweenMessages)
            {
                min = this.timeBetweenMessages - (int)ellapsedTime;
            }
            return min;
        }

        /// <summary>
        /// Add sender to the message process error event list.
        /// </summary>
        /// <param name="handler">Event handler to be added.</param>
        public void SubscribeMessageProcessError(MessageProcessErrorEventHandler handler)
        {
            // MessageDispatcher subscribes once per processor at construction. FailAndNotify
            // invokes this delegate directly.
            this.messageProcessError += handler;
        }
        /// <summary>
        /// Remove sender from the message process error event list.
        /// </summary>
        /// <param name="handler">Event handler to be removed.</param>
        public void UnsubscribeMessageProcessError(MessageProcessErrorEventHandler handler)
        {
            this.messageProcessError -= handler;
        }

        protected void ReleaseLock(StateFlags state)
        {
            // ReleaseLock marks the state completed and AcquireLock marks it active.
            // MessagesEngine later reads these flags to decide whether to stop a batch or resend.
            state.SetCompleted(true);
        }
        protected void AcquireLock(StateFlags state)
        {
            state.SetActive(true);
        }
        /// <summary>
        /// This method is used to remove carriage return and line feed.
        /// </summary>
        /// <param name="message">Message to be trimmed</param>
        private void TrimLineEndings(ref byte[] message)
        {
            string buffer = Encoding.ASCII.GetString(message);
            // Both cached substrings are removed from everywhere in the chunk, not only from its
            // end.
            buffer = buffer.Replace(Strings.StringTable.GetCachedString4(), string.Empty).Replace(Strings.StringTable.GetCachedString1(), string.Empty);

            if(buffer != null)
            {
                // A single Environment.NewLine is appended after the removal. As a result, a
                // trimmed chunk ends with that sequence's last character, which is what the
                // Terminator test then sees.
                buffer = buffer + System.Environment.NewLine;
                message = Encoding.ASCII.GetBytes(buffer);
            }
        }

        /// <summary>
        /// The state is set active first and the error event is raised second. The event travels
        /// through MessageDispatcher to MessagesEngine, which reports a failure for senderKey.
        /// </summary>
        protected void FailAndNotify(StateFlags state, Guid senderKey)
        {
            this.AcquireLock(state);
            messageProcessError(this, new MessageProcessErrorEventArgs(senderKey));
        }

        /// <summary>
        /// Result is null when PCMessage is null or when the status reader provides no validator.
        /// Callers and MessagesEngine both check for null before using it.
        /// </summary>
        protected ITimestampedMessage CreateResult(byte[] answerMessage, byte[] sendMessage, IRoutableMessage PCMessage, DateTime preparationTime, DateTime sendTime)
        {
            ITimestampedMessage result = null;
            if(PCMessage != null)
            {
                if(answerMessage != null)
                {
                    if(PCMessage is QueryMessage)
                    {
                        string strAnswer = Encoding.ASCII.GetString(answerMessage);

                        // For a query, the answer text goes into the second ReceivedValidation
                        // slot. The set branch below puts it into the first slot.
                        VirtualControlPanel.DeviceAccess.InternalMessages.IValidateReceivedMessage validateReceived = new ReceivedValidation(null, strAnswer, PCMessage);
                        ValidateReceivedMessageCallback isInCallBack = PCMessage.GetStatusReader().CreateValidator();
                        if(null != isInCallBack)
                        {
                            result = new ResponseDispatcher(isInCallBack, validateReceived);
                        }
                    }
                    else if(PCMessage is SetMessage)
                    {
                        VirtualControlPanel.DeviceAccess.InternalMessages.IValidateReceivedMessage validateReceived = new ReceivedValidation(Encoding.ASCII.GetString(answerMessage), null, PCMessage);
                        ValidateReceivedMessageCallback isInCallBack = PCMessage.GetStatusReader().CreateValidator();
                        if(null != isInCallBack)
                        {
                            result = new ResponseDispatcher(isInCallBack, validateReceived);
                        }
                    }
                    else if(PCMessage is RetestMessage)
                    {
                        // For a retest with an answer, the raw bytes go to a DataDispatcher
                        // through the message's data callback. MessagesEngine flushes these
                        // immediately instead of queuing them.
                        ByteMessageHandler sendCallBackMesasge = (PCMessage as RetestMessage).GetDataCallback();
                        if(null != sendCallBackMesasge)
                        {
                            result = new DataDispatcher(sendCallBackMesasge, answerMessage, (PCMessage as RetestMessage));
                        }
                    }
                }
                else
                {
                    if(PCMessage is RetestMessage)
                    {
                        // For a retest with no answer, the text in sendMessage (ProcessResponse
                        // passes the received bytes here) is validated against the wrapped
                        // message. If that wrapped message is null, the ?. yields no validator and
                        // the result stays null.
                        VirtualControlPanel.DeviceAccess.InternalMessages.IValidateReceivedMessage validateReceived = new ReceivedValidation((null != sendMessage) ? Encoding.ASCII.GetString(sendMessage) : null, null, (PCMessage as RetestMessage).GetMessage());
                        ValidateReceivedMessageCallback isInCallBack = (PCMessage as RetestMessage).GetMessage()?.GetStatusReader().CreateValidator();
                        if(null != isInCallBack)
                        {
                            result = new ResponseDispatcher(isInCallBack, validateReceived);
                        }
                    }
                    else if(PCMessage is QueryMessage)
                    {
                        VirtualControlPanel.DeviceAccess.InternalMessages.IValidateReceivedMessage validateReceived = new ReceivedValidation(null, null, PCMessage);
                        ValidateReceivedMessageCallback isInCallBack = PCMessage.GetStatusReader().CreateValidator();
                        if(null != isInCallBack)
                        {
                            result = new ResponseDispatcher(isInCallBack, validateReceived);
                        }
                    }
                    else if(PCMessage is SetMessage)
                    {
                        VirtualControlPanel.DeviceAccess.InternalMessages.IValidateReceivedMessage validateReceived = new ReceivedValidation(null, null, PCMessage);
                        ValidateReceivedMessageCallback isInCallBack = PCMessage.GetStatusReader().CreateValidator();
                        if(null != isInCallBack)
                        {
                            result = new ResponseDispatcher(isInCallBack, validateReceived);
                        }
                    }
                }
            }
            if(null != result)
            {
                // The preparation stamp is written as WriteTime and the send stamp as ReadTime.
                result.WriteTime(preparationTime);
                result.ReadTime(sendTime);
            }
            return result;
        }

        /// <summary>
        /// This method sends a message to the serial port.
        /// </summary>
        /// <param name="message">Message to send</param>
        /// <param name="timeBetweenSendMessages">Delay time between messages</param>
        /// <param name="delayPeriod">Delay after sending the message</param>
        /// <returns>A value indicating whether the operation succeeds or not</returns>
        protected bool SendData(string message, int timeBetweenSendMessages, int delayPeriod)
        {
            // The pacing sleep comes first, then only the rest of the requested pre delay. For
            // example, delay 150 and delayPeriod 300 sleep 150 and then 150 more, and delayPeriod
            // 100 adds nothing. The total wait is the larger of the two.
            var delay = GetPreSendDelay();

            SleepMs((int)delay);
            bool result = false;
            if(message != null)
            {
                WaitPeriod((delayPeriod - (int)delay));
                result = IoAccess.WriteData(Encoding.ASCII.GetBytes(message));
            }
            // The time and the gap are recorded even when message is null and nothing is written,
            // so an unsent call still delays the next send.
            this.lastSendTime = DateTime.Now;
            this.timeBetweenMessages = timeBetweenSendMessages;
            return result;
        }
        private static void WaitPeriod(int delayPeriod)
        {
            if(delayPeriod > 0)
            {
                MessageProcessorBase.SleepMs(delayPeriod);
            }
        }

        /// <summary>
        /// Gets message from serial port.
        /// </summary>
        /// <param name="received">Message got from serial port</param>
        /// <param name="canBeTrimmed">Indicates whether the message can be trimmed or not.</param>
        /// <returns></returns>
        protected virtual bool ReadResponse(ref byte[] received, bool canBeTrimmed)
        {
            // The timeout counts from the last time bytes arrived, not from the start of the call.
            var lastReceivedMessageTime = DateTime.Now;
            string receivedData = string.Empty;
            int bytesCount = 0;
            while(true)
            {
                bytesCount = IoAccess.GetByteToRead();
                if(bytesCount > 0)
                {
                    received = new byte[bytesCount];
                    bool isSuccess = IoAccess.ReadData(ref received);
                    if(isSuccess == false)
                    {
                        // A failed port read ends the wait at once with false. If ReadData sets
                        // the buffer to null, the call returns true with a null answer.
                        return false;
                    }
                    if(null == received)
                    {
                        return true;
                    }
                    if(canBeTrimmed)
                    {
                        this.TrimLineEndings(ref received);
                    }
                    receivedData = receivedData + Encoding.ASCII.GetString(received);
                    // Only the latest character is tested. A terminator in the middle of a chunk,
                    // followed by more bytes, does not end the read. On a match, received is
                    // replaced by the whole accumulated text.
                    if(receivedData[receivedData.Length - 1] == this.Terminator)
                    {
                        received = Encoding.ASCII.GetBytes(receivedData);
                        return true;
                    }
                }
                // Делаем restart ожидания ответа только в случае получения новых данных
                if(bytesCount > 0)
                {
                    lastReceivedMessageTime = DateTime.Now;
                } 
                else if((DateTime.Now - lastReceivedMessageTime).TotalMilliseconds > MessageProcessorBase.ReceiveTimeoutMs)
                {
                    break;
                }
            }
            return true;
        }
        protected void ProcessResponse(byte[] recieved, RetestMessage PCMessage)
        {
            // A null buffer is ignored. A non-empty one is wrapped through CreateResult's
            // no-answer path and flushed at once. Empty data throws CommandException, which
            // MessagesEngine's sending loop turns into a failure notice for the batch.
            if(null != recieved)
            {
                string strAnswer = Encoding.ASCII.GetString(recieved);

                if(null != strAnswer)
                {
                    if(!string.IsNullOrEmpty(strAnswer))
                    {
                        ITimestampedMessage result = this.CreateResult(null, recieved, PCMessage, DateTime.Now, DateTime.Now);
                        if(null != result)
                        {
                            result.Flush();
                        }
                    }
                    else
                    {
                        // Throws on the calling thread, so the caller can catch the exception.
                        throw new CommandException(Strings.StringTable.GetCachedString19());
                    }
                }
            }
        }

        /// <summary>
        /// Clear IO port before sending.
        /// </summary>
        /// <param name="PCMessage">Message to be sent.</param>
        protected void FlushAndLog(IRoutableMessage PCMessage)
        {
            // Waits one second before flushing. It then sets the message state completed and at
            // once active again, before logging the message text.
            SleepMs(1000);
            this.IoAccess.FlushData();
            this.ReleaseLock(PCMessage.Route());
            this.AcquireLock(PCMessage.Route());
            DiagnosticLog.LogInfo(Strings.StringTable.GetCachedString5() + PCMessage.ToString() + Strings.StringTable.GetCachedString6());
        }
        /// <summary>
        /// Initialize member variablse.
        /// </summary>
        public void Reset()
        {
            // Starts the pacing from now with no gap, so the next SendData has no pre-send wait
            // beyond its own pre delay.
            this.lastSendTime = DateTime.Now;
            this.timeBetweenMessages = 0;
        }


        #endregion
    }
}
