/*
 * Holds one logged event message and its time, plus four flags for connection, reconnection,
 * disconnection and timeout that start false and are set by callers afterwards.
 */
using System;

namespace VirtualControlPanel.CrossPlatform.Services.FriendlyLogger
{
    public class EventEntry : IEntry
    {
        public EventEntry(string message, DateTime time)
        {
            Message = message;
            Time = time;
        }

        public bool IsReconnection { get; set; }
        public bool IsConnection { get; set; }
        public bool IsDisconnection { get; set; }
        public bool IsTimeout { get; set; }

        public string Message { get; private set; }

        public DateTime Time { get; set; }
    }
}
