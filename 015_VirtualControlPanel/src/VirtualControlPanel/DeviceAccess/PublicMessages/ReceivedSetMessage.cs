/*
 * Carries a device's reply to a set command: the validation message and its original form, whether
 * the command was accepted, and the write and read times. Unlike the query reply it holds no
 * answer text, and nothing is trimmed or altered; the getters return exactly what the constructor
 * received.
 */
using System;
using VirtualControlPanel.DeviceAccess.Enums;

namespace VirtualControlPanel.DeviceAccess.PublicMessages
{
    public class ReceivedSetMessage : IReceivedMessage
    {
        private readonly DateTime _WriteTime;

        private readonly DateTime _ReadTime;

        private readonly String _ValidationMessage;

        private readonly String _ValidationOriginalMessage;

        private readonly Boolean _IsAccepted;

        /// <summary>
        /// Internal, so only this assembly can build one. The validation message comes before its
        /// original form in the parameter list.
        /// </summary>
        internal ReceivedSetMessage(String validationMessage, String validationOriginalMessage, Boolean isAccepted, DateTime writeTime, DateTime readTime)
        {
            this._WriteTime = writeTime;
            this._ReadTime = readTime;
            this._ValidationOriginalMessage = validationOriginalMessage;
            this._ValidationMessage = validationMessage;
            this._IsAccepted = isAccepted;
        }


        public EMessageType MessageType
        {
            get { return EMessageType.ReceivedSetMessage; }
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
            return _ValidationMessage;
        }

        public String GetReceivedValidationOriginalMessage()
        {
            return _ValidationOriginalMessage;
        }

        public Boolean IsCommandAccepted()
        {
            return this._IsAccepted;
        }

    }
}
