/*
 * Carries a device's reply to a query: the answer text and its original form, the validation
 * message and its original form, whether the command was accepted, and the write and read times.
 * Every value is fixed in the constructor and returned unchanged by the getters, except the
 * answer, which is trimmed first.
 */
using System;
using VirtualControlPanel.DeviceAccess.Enums;

namespace VirtualControlPanel.DeviceAccess.PublicMessages
{
    public class ReceivedQueryMessage : IReceivedMessage
    {
        private readonly String _ValidationOriginalMessage;

        private readonly String _ValidationMessage;

        private readonly Boolean _IsAccepted;

        private readonly String _OriginalAnswer;

        #region ExternalAPIFields
        // External API fields

        private readonly String _Answer;

        #endregion


        private readonly DateTime _WriteTime;

        private readonly DateTime _ReadTime;

        public ReceivedQueryMessage(String Answer, String OriginalAnswer, String ValidationMessage, String ValidationOriginalMessage, Boolean IsAccepted, DateTime writeTime, DateTime readTime)
        {
            this._WriteTime = writeTime;
            this._ReadTime = readTime;

            this._ValidationOriginalMessage = ValidationOriginalMessage;
            this._ValidationMessage = ValidationMessage;

            this._IsAccepted = IsAccepted;

            this._OriginalAnswer = OriginalAnswer;

            // Only the answer is trimmed. An Answer of " 42 " is stored as "42", while
            // OriginalAnswer is kept exactly as passed, so the two getters can differ by
            // whitespace. A null answer stays null instead of throwing.
            if (Answer != null)
                this._Answer = Answer.Trim();
            else
                this._Answer = Answer;
        }

        public EMessageType MessageType
        {
            get { return EMessageType.ReceivedQueryMessage; }
        }

        public DateTime WriteTime
        {
            get { return this._WriteTime; }
        }

        public DateTime ReadTime
        {
            get { return this._ReadTime; }
        }

        public String GetReceivedValidationMessage()
        {
            return this._ValidationMessage;
        }

        public String GetReceivedValidationOriginalMessage()
        {
            return this._ValidationOriginalMessage;
        }

        public String GetAnswer()
        {
            return this._Answer;
        }

        public String GetOriginalAnswer()
        {
            return this._OriginalAnswer;
        }

        /// <summary>
        /// Returns the flag passed to the constructor; the validation strings are not consulted.
        /// </summary>
        public Boolean IsCommandAccepted()
        {
            return this._IsAccepted;
        }
    }
}
