// Stand-in for FenleVik.CoreHelpers (the maker's helper library): arguments of the event raised
// for each message kept in the in-memory log.
using System;

namespace FenleVik.CoreHelpers.Logger
{
    public class NewLogMessageEvent : EventArgs
    {
        public NewLogMessageEvent(string message)
        {
            Message = message;
        }

        public string Message { get; }
    }
}
