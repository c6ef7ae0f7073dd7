namespace DeviceProgramming
{
    using System;
    using VirtualControlPanel.DeviceAccess.InternalMessages;

    /// <summary>
    /// A device reply tied to the message it answers: the reply to a set goes in the validation
    /// slot, the reply to a query in the answer slot. The original texts are kept as received; a
    /// validator may replace the answer with SetAnswer.
    /// </summary>
    internal class ReceivedValidation : IValidateReceivedMessage
    {
        private readonly string validationMessage;
        private readonly string originalAnswer;
        private readonly IRoutableMessage message;
        private string answer;
        private DateTime writeTime;
        private DateTime readTime;

        public ReceivedValidation(string validationMessage, string answer, IRoutableMessage message)
        {
            this.validationMessage = validationMessage;
            this.answer = answer;
            this.originalAnswer = answer;
            this.message = message;
        }

        public IRoutableMessage GetMessage() => this.message;

        /// <summary>
        /// The validation text without its line ending, as the start-up compares it ("OK").
        /// </summary>
        public string GetReceivedValidationMessage() => this.validationMessage?.Trim();

        public string GetReceivedValidationOriginalMessage() => this.validationMessage;

        public string GetAnswer() => this.answer;

        public void SetAnswer(string Answer) => this.answer = Answer;

        public string GetOriginalAnswer() => this.originalAnswer;

        public DateTime GetWriteTime() => this.writeTime;

        public DateTime GetReadTime() => this.readTime;

        public void SetWriteTime(DateTime writeTime) => this.writeTime = writeTime;

        public void SetReadTime(DateTime readTime) => this.readTime = readTime;
    }
}
