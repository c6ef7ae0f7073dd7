/*
 * Holds the text of one set message and the time it was written; both are fixed by the
 * constructor.
 */
using System;

namespace VirtualControlPanel.CrossPlatform.Services.FriendlyLogger
{
    public class SetEntry : IEntry
    {
        public SetEntry(string setMessage, DateTime writeTime)
        {
            SetMessage = setMessage;
            WriteTime = writeTime;
        }

        public string SetMessage { get; private set; }

        public DateTime WriteTime { get; private set; }
    }
}
