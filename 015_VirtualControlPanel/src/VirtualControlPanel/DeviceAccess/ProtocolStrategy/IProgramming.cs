/*
 * Declares the operations a protocol implementation offers for driving an instrument. Most
 * commands come as a pair: a bool-returning method and a Get...Message method that takes the same
 * arguments and returns an ISendMessage, so a caller can get a message object without going
 * through the bool method. Prebuilt messages can be passed back in through the manual and chaining
 * methods, and four events cover errors, sends and language changes.
 */
using System.Collections.Generic;
using VirtualControlPanel.DeviceAccess.Enums;
using VirtualControlPanel.DeviceAccess.Events;
using VirtualControlPanel.DeviceAccess.InternalMessages;
using VirtualControlPanel.DeviceAccess.ProducerConsumer;
using VirtualControlPanel.DeviceAccess.PublicMessages;

namespace VirtualControlPanel.DeviceAccess.ProtocolStrategy
{
    public interface IProgramming
    {
        #region Does Protocol Support Chaining

        /// <summary>
        /// Pairs with the Chaining region, where several ISendMessage objects are taken in one call
        /// and GetSendChainingMessage returns a single ISendMessage for them.
        /// </summary>
        bool IsProtocolSupportChaining();

        #endregion

        #region Language
        VirtualControlPanel.Products.Enums.ELanguage GetLanguage();
        #endregion

        #region Create Responses

        /// <summary>
        /// Turns an IValidateReceivedMessage into the IReceivedMessage exposed to callers, which
        /// carries the validation text, an acceptance flag and write and read times.
        /// </summary>
        IReceivedMessage CreateResponse(IValidateReceivedMessage ValidationMessage);

        #endregion

        #region OUTPut

        #region Set
        bool SetOUTPut(string ParameterBool, MessageOptions options = null);
        ISendMessage GetSetOUTPutMessage(string ParameterBool, MessageOptions options = null);
        #endregion

        #region Query
        /// <summary>
        /// Unlike the set methods, query methods give options no default, so every call must pass a
        /// MessageOptions value, even an explicit null; QueryCustomMessage and its Get method are
        /// the only queries that default it.
        /// </summary>
        bool QueryOUTPut(MessageOptions options);
        ISendMessage GetQueryOUTPutMessage(MessageOptions options);
        #endregion

        #endregion

        #region INSTrument[:SELect]

        #region Set

        bool SetINSTrumentNSELect(string ParameterNR1, MessageOptions options = null);

        ISendMessage GetSetINSTrumentNSELectMessage(string ParameterNR1, MessageOptions options = null);
        #endregion

        #region Query
        bool QueryINSTrumentNSELect(MessageOptions options);
        ISendMessage GetQueryINSTrumentNSELectMessage(MessageOptions options);
        #endregion

        #endregion

        #region *IDN

        #region Query
        bool QueryIDN(MessageOptions options);
        ISendMessage GetQueryIDNMessage(MessageOptions options);
        #endregion

        #endregion

        #region SYSTem:ERRor

        #region Query
        bool QuerySYSTemERRor(MessageOptions options);
        ISendMessage GetQuerySYSTemERRorMessage(MessageOptions options);
        #endregion

        #endregion

        #region TerminalMessage

        #region Set
        bool SetTerminalMessage(string content, MessageOptions options = null);
        ISendMessage GetSetTerminalMessage(string content, MessageOptions options = null);
        #endregion

        #region Query
        bool QueryTerminalMessage(string content, MessageOptions options);
        ISendMessage GetQueryTerminalMessage(string content, MessageOptions options);
        #endregion

        #endregion

        #region Manual Message

        bool SendManualMessage(ISendMessage message);

        /// <summary>
        /// Takes a plain sequence with no MessageOptions and has no Get counterpart, unlike
        /// SendChainingMessage below.
        /// </summary>
        bool SendMultiManualMessages(IEnumerable<ISendMessage> messages);

        #region Chaining

        bool SendChainingMessage(IEnumerable<ISendMessage> messages, MessageOptions options = null);
        ISendMessage GetSendChainingMessage(IEnumerable<ISendMessage> messages, MessageOptions options = null);
        #endregion

        #endregion

        #region CustomMessage

        #region Set
        bool SetCustomMessage(string content, MessageOptions options = null);
        ISendMessage GetSetCustomMessage(string content, MessageOptions options = null);
        bool SetNonValidateMessage(string content, MessageOptions options = null);
        ISendMessage GetSetNonValidateMessage(string content, MessageOptions options = null);
        #endregion

        #region Query
        bool QueryCustomMessage(string content, MessageOptions options = null);
        ISendMessage GetQueryCustomMessage(string content, MessageOptions options = null);
        #endregion

        #endregion

        #region Events

        //SystError
        event SystErrorEventHandler SystErrorEvent;

        //Send Message
        event SendSetMessageEventHandler SendSetMessageEvent;
        /// <summary>
        /// Set and query sends use separate event types, so a listener that wants both must
        /// subscribe to each event.
        /// </summary>
        event SendQueryMessageEventHandler SendQueryMessageEvent;

        //LanguageChanged
        event LanguageChangedEventHandler LanguageChangedEvent;

        #endregion
    }
}
