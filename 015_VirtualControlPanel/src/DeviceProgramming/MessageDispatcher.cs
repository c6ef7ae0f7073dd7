/*
 * Picks a protocol processor for each message from its language and runs the send/receive exchange
 * while holding the shared IO access. It builds three processors over a single IIOAccess, and each
 * one's error event is forwarded to HandlingErrorHandler with the sender key. ProcessMessage
 * acquires access and flushes the port first. It then calls the processor method that matches the
 * message type and releases access on both success and failure. PrepareSendMessage chooses a
 * processor the same way, but asks it for a resendable ISendMessage instead of performing I/O.
 */
namespace DeviceProgramming
{
    using System.Collections.Generic;
    using VirtualControlPanel.DeviceAccess;
    using VirtualControlPanel.DeviceAccess.Events;
    using VirtualControlPanel.Products.Enums;

    /// <summary>
    /// This class is the entry of message sending/receiving handling.
    /// </summary>
    /// <remarks>
    /// <para>
    /// <list type="table">
    ///   <item>
    ///     <term>
    ///       Responsibility
    ///     </term>
    ///     <description>
    ///       This class is responsible to provide message sending/receiving handling to handle
    ///       different protocols.
    ///     </description>
    ///   </item>
    ///   <item>
    ///     <term>
    ///       Encapsulates
    ///     </term>
    ///     <description>
    ///       Encapsulates the message handling.
    ///     </description>
    ///   </item>
    ///   <item>
    ///     <term>
    ///       Collaborator
    ///     </term>
    ///     <description>
    ///       Class <see cref="IMessageRouter"/>, <see cref="VirtualControlPanel.Products.Enums.ELanguage"/>,
    ///       <see cref="MessageHandlingErrorEventArgs"/>, <see cref="SetMessage"/>, <see cref="QueryMessage"/>,
    ///       <see cref="RetestMessage"/>, <see cref="IRoutableMessage"/>, <see cref="ITimestampedMessage"/>,
    ///       <see cref="CarriageReturnProcessor"/>, <see cref="AsciiEolResponseHandler"/> and <see cref="AsciiResponseHandler"/>.
    ///     </description>
    ///   </item>
    /// </list>
    /// </para>
    /// </remarks>
    internal class MessageDispatcher
    {
        #region Public fields

        /// <summary>
        /// Raised with the sender key whenever any of the three processors reports a failure.
        /// MessagesEngine attaches its handler right after creating the dispatcher.
        /// </summary>
        public MessageHandlingErrorEventHandler HandlingErrorHandler;
        #endregion

        #region Private readonly fields
        /// <summary>
        /// All three processors share the ioAccess held below. ProcessMessage's acquire and release
        /// around each exchange is what keeps their reads and writes from overlapping.
        /// </summary>
        private readonly IMessageRouter carriageReturnProcessor;
        private readonly IMessageRouter asciiEolHandler;
        private readonly IMessageRouter asciiResponseHandler;
        private readonly VirtualControlPanel.DeviceAccess.IIOAccess ioAccess;
        #endregion


        #region Constructor

        #region Private methods
        private void OnMessageProcessError(object sender, MessageProcessErrorEventArgs args)
        {
            // With no subscriber attached, processor errors are dropped here silently.
            if(this.HandlingErrorHandler != null)
            {
                this.HandlingErrorHandler(this, new MessageHandlingErrorEventArgs(args.SenderKey));
            }
        }

        /// <summary>
        /// Send message to device through RS-232 and receive response from device thought
        /// RS-232.
        /// </summary>
        /// <param name="messagePair">
        /// Message to be sent including serial number and corresponding message
        /// </param>
        /// <returns>
        /// The result entity containing the results for message and serial number.
        /// </returns>
        public ITimestampedMessage ProcessMessage(KeyValuePair<System.Guid, IRoutableMessage> messagePair)
        {
            System.Guid senderKey = messagePair.Key;
            IRoutableMessage PCMessage = messagePair.Value;

            ELanguage language = PCMessage.Language;
            // Access is acquired before the flush, so stale bytes are cleared while this call
            // holds the port. If the flush throws, access is released before the exception is
            // passed on, so the port is not left held.
            this.ioAccess.AcquireAccess();
            try
            {
                this.ioAccess.FlushData();
            }
            catch
            {
                this.ioAccess.LossAccess();
                throw;
            }
            IMessageRouter protocolEngine = null;

            // SCPI uses the end-of-line handler and GEN uses the carriage-return processor.
            // Registers and SDOPDO share the plain ASCII handler. Any other language leaves
            // protocolEngine null, so the routing call below throws inside the try block.
            switch(language)
            {
                case ELanguage.SCPI:
                protocolEngine = this.asciiEolHandler;
                    break;
                case ELanguage.GEN:
                protocolEngine = this.carriageReturnProcessor;
                    break;
                case ELanguage.Registers:
                protocolEngine = this.asciiResponseHandler;
                    break;
                case ELanguage.SDOPDO:
                protocolEngine = this.asciiResponseHandler;
                    break;
            }

            ITimestampedMessage instance;
            try
            {
                // The order is Query, then Set, then Retest. Any other message type throws with a
                // cached text, which the catch block below also handles.
                if(PCMessage is QueryMessage)
                {
                    instance = protocolEngine.RouteQueryMessage(PCMessage as QueryMessage, senderKey);
                }
                else if(PCMessage is SetMessage)
                {
                    instance = protocolEngine.RouteSetMessage(PCMessage as SetMessage, senderKey);
                }
                else if(PCMessage is RetestMessage)
                {
                    instance = protocolEngine.RouteResponse(PCMessage as RetestMessage, senderKey);
                }
                else
                {
                    throw new System.Exception(Strings.StringTable.GetCachedString0());
                }
            }
            catch(System.Exception exception)
            {
                // Access is released on every exception, including the unknown-type case, before
                // it is rethrown.
                this.ioAccess.LossAccess();
                throw exception;
            }
            // On success the result is returned only after access has been released.
            this.ioAccess.LossAccess();
            return instance;
        }
        /// <summary>
        /// Uses the same language-to-processor mapping as ProcessMessage, but takes no IO access.
        /// All three supported message types call RouteRoutable. The base class returns null unless
        /// a processor overrides it, and CarriageReturnProcessor does not, so GEN messages yield
        /// null.
        /// </summary>
        public VirtualControlPanel.DeviceAccess.PublicMessages.ISendMessage PrepareSendMessage(IRoutableMessage message)
        {
            IMessageRouter protocolEngine = null;

            VirtualControlPanel.Products.Enums.ELanguage language = message.Language;
            switch(language)
            {
                case ELanguage.SCPI:
                    protocolEngine = this.asciiEolHandler;
                    break;
                case ELanguage.GEN:
                    protocolEngine = this.carriageReturnProcessor;
                    break;
                case ELanguage.Registers:
                    protocolEngine = this.asciiResponseHandler;
                    break;
                case ELanguage.SDOPDO:
                    protocolEngine = this.asciiResponseHandler;
                    break;
            }

            VirtualControlPanel.DeviceAccess.PublicMessages.ISendMessage message2Return;
            try
            {
                if(message is QueryMessage)
                {
                    message2Return = protocolEngine.RouteRoutable(message);
                }
                else if(message is SetMessage)
                {
                    message2Return = protocolEngine.RouteRoutable(message);
                }
                else if(message is RetestMessage)
                {
                    message2Return = protocolEngine.RouteRoutable(message);
                }
                else
                {
                    throw new System.Exception(Strings.StringTable.GetCachedString0());
                }
            }
            catch(System.Exception exception)
            {
                this.ioAccess.LossAccess();
                throw exception;
            }
            return message2Return;
        }
        #endregion

        public MessageDispatcher(VirtualControlPanel.DeviceAccess.IIOAccess ioAccess)
        {
            this.ioAccess = ioAccess;
            // Each processor is subscribed as it is created, so a failure from any of them goes
            // through OnMessageProcessError.
            this.carriageReturnProcessor = new CarriageReturnProcessor(ioAccess);
            this.carriageReturnProcessor.SubscribeMessageProcessError(OnMessageProcessError);
            this.asciiEolHandler = new AsciiEolResponseHandler(ioAccess);
            this.asciiEolHandler.SubscribeMessageProcessError(OnMessageProcessError);
            this.asciiResponseHandler = new AsciiResponseHandler(ioAccess);
            this.asciiResponseHandler.SubscribeMessageProcessError(OnMessageProcessError);
        }

        #endregion

        #region Public members

        /// <summary>
        /// Initializes member variables
        /// </summary>
        public void ResetProcessors()
        {
            // Clears the send pacing state of every processor. After this call, the next send on
            // each one waits no gap.
            this.carriageReturnProcessor.Reset();
            this.asciiEolHandler.Reset();
            this.asciiResponseHandler.Reset();
        }

        #endregion
    }
}
