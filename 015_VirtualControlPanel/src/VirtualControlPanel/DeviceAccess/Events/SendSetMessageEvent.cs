/*
 * Immutable event data for a set message: the message text and its write time, fixed by the
 * constructor through readonly fields.
 */
using System;

namespace VirtualControlPanel.DeviceAccess.Events
{
    public class SendSetMessageEvent : EventArgs
    {
        readonly string set;
        readonly DateTime write;



        public SendSetMessageEvent(string setMassage, DateTime writeTime)
        {
            this.set = setMassage;
            this.write = writeTime;
        }

        public string SetMessage
        {
            get { return set; }
        }

        public DateTime WriteTime
        {
            get { return write; }
        }
    }
}
