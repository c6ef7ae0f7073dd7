/*
 * Sends GEN-language messages and collects their replies, using a carriage return as the reply
 * terminator. It fills in the two abstract routing methods of MessageProcessorBase and builds each
 * step from that base: SendData paces and writes the command, ReadResponse gathers bytes until the
 * terminator or a timeout, FailAndNotify marks the message state and raises the error event, and
 * CreateResult wraps the outcome for later validation. Set messages fail more softly than queries.
 * A set message whose status reader is not ready skips the read entirely, and some failed sends
 * are only logged. Any failed step of a query always notifies.
 */
namespace DeviceProgramming
{
    using System.Text;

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
    ///       Class <see cref="MessageProcessorBase"/>.
    ///     </description>
    ///   </item>
    /// </list>
    /// </para>
    /// </remarks>
    internal sealed class CarriageReturnProcessor : MessageProcessorBase
    {
        /// <summary>
        /// ReadResponse stops collecting once the accumulated text ends with this character. Reads
        /// here pass canBeTrimmed as false, so the incoming carriage return is kept and can be
        /// matched.
        /// </summary>
        private const char CarriageReturn = '\r';
        #region Constructor
        public CarriageReturnProcessor(VirtualControlPanel.DeviceAccess.IIOAccess ioAccess)
            : base(ioAccess)
        {
            // The base class has no default terminator, so each processor must set one in its
            // constructor before any read.
            this.Terminator = CarriageReturn;
        }
        #endregion

        #region Protected members
        /// <summary>
        /// Sends RegisterMessage.
        /// </summary>
        /// <param name="message">Message to be sent</param>
        /// <param name="senderKey">Message sender key</param>
        /// <returns>The operation result entity which encapsulates sending result</returns>
        public override ITimestampedMessage RouteSetMessage(SetMessage message, System.Guid senderKey)
        {
            // The post delay goes into the base class's gap parameter, so it is enforced before
            // the next send. The pre delay is the wait before this write. For example, a post
            // delay of 200 makes the following SendData sleep until 200 ms have passed since this
            // write.
            bool sendResult = this.SendData(message.GetContent(), message.GetPostDelay(), message.GetPreDelay());

            // Both stamps are taken after SendData returns, so sleep time and write time are not
            // part of them. sendTime is taken again once the reply has been read.
            var preparationTime = System.DateTime.Now;
            var sendTime = System.DateTime.Now;
            if(sendResult)
            {
                // When the status reader is not ready, no reply is read. Passing empty bytes
                // rather than null steers CreateResult into its answer branch, so the set message
                // is still validated, against an empty string.
                if(!message.GetStatusReader().IsReady())
                {
                    byte[] emptyAnswer = System.Text.Encoding.ASCII.GetBytes(string.Empty);
                    return this.CreateResult(emptyAnswer, null, message, preparationTime, sendTime);
                }

                byte[] answerMessage = null;
                bool isAnswerSuccess = this.ReadResponse(ref answerMessage, false);
                sendTime = System.DateTime.Now;
                if(isAnswerSuccess)
                {
                    if(answerMessage != null)
                    {
                        return this.CreateResult(answerMessage, null, message, preparationTime, sendTime);
                    }
                    else
                    {
                        // A null answer here means ReadResponse timed out with nothing received.
                        // It is reported as a failure only when the message itself is not ready.
                        // Either way the result carries a null answer.
                        if(!message.IsReady())
                        {
                            this.FailAndNotify(message.Route(), senderKey);
                        }
                        DiagnosticLog.LogInfo(Strings.StringTable.GetCachedString20());
                        return this.CreateResult(null, null, message, preparationTime, sendTime);
                    }
                }
                else
                {
                    // ReadResponse returned false because the port read failed. Unlike the timeout
                    // case, this always marks the message and raises the error event.
                    this.FailAndNotify(message.Route(), senderKey); 
                    DiagnosticLog.LogInfo(Strings.StringTable.GetCachedString20());
                    return this.CreateResult(null, null, message, preparationTime, sendTime);
                }
            }
            else
            {
                // A failed write is only logged when the status reader is enabled. Otherwise the
                // message is failed and the error event is raised as well.
                if(message.GetStatusReader().IsEnabled())
                {
                    DiagnosticLog.LogInfo(Strings.StringTable.GetCachedString21() + message.GetContent().Trim());
                }
                else
                {
                    this.FailAndNotify(message.Route(), senderKey);
                    DiagnosticLog.LogInfo(Strings.StringTable.GetCachedString22() + message.GetContent().Trim() + Strings.StringTable.GetCachedString23());
                }
                return this.CreateResult(null, null, message, preparationTime, sendTime);
            }
        }
        /// <summary>
        /// Sends register message with response.
        /// </summary>
        /// <param name="message">Message to be sent</param>
        /// <param name="senderKey">Message sender Id</param>
        /// <returns>The operation result entity which encapsulates sending result</returns>
        public override ITimestampedMessage RouteQueryMessage(QueryMessage message, System.Guid senderKey)
        {
            // Queries have none of the readiness checks used for set messages. Every path that
            // ends without answer bytes calls FailAndNotify, and a missing answer after a
            // successful read counts as a failure too.
            bool sendResult = this.SendData(message.GetContent(), message.GetPostDelay(), message.GetPreDelay());

            var preparationTime = System.DateTime.Now;
            if(sendResult)
            {
                byte[] answerMessage = null;
                bool isAnswerSuccess = this.ReadResponse(ref answerMessage, false);
                var sendTime = System.DateTime.Now;
                if(isAnswerSuccess)
                {
                    if(answerMessage != null)
                    {
                        return this.CreateResult(answerMessage, null, message, preparationTime, sendTime);
                    }
                    else
                    {
                        this.FailAndNotify(message.Route(), senderKey);
                        DiagnosticLog.LogInfo(Strings.StringTable.GetCachedString24());
                        return this.CreateResult(null, null, message, preparationTime, sendTime);
                    }
                }
                else
                {
                    this.FailAndNotify(message.Route(), senderKey);
                    DiagnosticLog.LogInfo(Strings.StringTable.GetCachedString24());
                    return this.CreateResult(null, null, message, preparationTime, sendTime);
                }
            }
            else
            {
                this.FailAndNotify(message.Route(), senderKey);
                DiagnosticLog.LogInfo(Strings.StringTable.GetCachedString22() + message.GetContent().Trim() + Strings.StringTable.GetCachedString23());
                // The read step was skipped, so the read stamp is simply the current time.
                return this.CreateResult(null, null, message, preparationTime, System.DateTime.Now);
            }
        }
        #endregion
    }
}
