/*
 * Event data holding a fatal error message; the constructor stores it through the Message
 * property, which stays writable afterwards.
 */
using System;

namespace VirtualControlPanel.DeviceAccess.Events
{
    public class FatalErrorEvent : EventArgs
    {
        public FatalErrorEvent(string message)
        {
            Message = message;
        }


        string FatalMessage;
        public string Message
        {
            get { return FatalMessage; }
            set { FatalMessage = value; }
        }
    }
}
