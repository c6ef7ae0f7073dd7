/*
 * Event data holding a system error message, stored through the Message property, which handlers
 * can still overwrite.
 */
using System;

namespace VirtualControlPanel.DeviceAccess.Events
{
    public class SystErrorEvent : EventArgs
    {
        public SystErrorEvent(string message)
        {
            Message = message;
        }

        string systMmessage;
        public string Message
        {
            get { return systMmessage; }
            set { systMmessage = value; }
        }
    }
}
