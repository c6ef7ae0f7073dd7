/*
 * Holds one command's program content, its default content, a ready flag, a validation callback
 * and an enabled flag, and hands them back unchanged through the IStatusReader getters. The only
 * work happens in the constructor. It rewrites both contents in place so that each text carries
 * the line ending for that content's own language.
 */
using System;

namespace DeviceProgramming
{
    internal class MessagePair : IStatusReader
    {
        private readonly ValidateReceivedMessageCallback _validateCallback;

        private readonly Boolean _isReady;

        private readonly IProgramContent _content;

        private readonly IProgramContent _defaultContent;

        private Boolean _isEnabled;

        public MessagePair(Boolean isReady, IProgramContent defaultContent, IProgramContent content, ValidateReceivedMessageCallback validateCallback, Boolean isEnabled = false)
        {
            this._isReady = isReady;

            this._content = content;
            // The null-conditional skips the whole call, arguments included, so a null content
            // stays null. Otherwise the passed object itself is modified, and the caller sees the
            // new text.
            this._content?.SetContent(LineEndings.WithLineEnding(this._content?.GetContent(), this._content.GetLanguage()));

            this._defaultContent = defaultContent;
            this._defaultContent?.SetContent(LineEndings.WithLineEnding(this._defaultContent?.GetContent(), this._defaultContent.GetLanguage()));

            this._validateCallback = validateCallback;

            // Enabled state is fixed at construction.
            this._isEnabled = isEnabled;
        }

        public IProgramContent LoadContent()
        {
            return this._content;
        }

        public IProgramContent LoadDefaultContent()
        {
            return this._defaultContent;
        }

        public Boolean IsReady()
        {
            return this._isReady;
        }

        public ValidateReceivedMessageCallback CreateValidator()
        {
            return this._validateCallback;
        }

        public Boolean IsEnabled()
        {
            return this._isEnabled;
        }
    }
}
