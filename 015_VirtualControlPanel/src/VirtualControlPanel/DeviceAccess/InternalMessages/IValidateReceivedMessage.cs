/*
 * Reply wrapper holding the validation message and original text, and an answer that SetAnswer
 * replaces while GetOriginalAnswer stays available, plus settable write and read times.
 */
using System;

namespace VirtualControlPanel.DeviceAccess.InternalMessages
{
    public interface IValidateReceivedMessage
    {
        string GetReceivedValidationMessage();

        string GetReceivedValidationOriginalMessage();

        string GetAnswer();

        void SetAnswer(string Answer);

        string GetOriginalAnswer();
        DateTime GetWriteTime();

        DateTime GetReadTime();

        void SetWriteTime(DateTime writeTime);

        void SetReadTime(DateTime readTime);

    }
}
