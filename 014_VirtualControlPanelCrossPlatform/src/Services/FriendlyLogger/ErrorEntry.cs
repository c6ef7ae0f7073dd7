/*
 * Holds one logged error message and its time; only Time can be changed after construction.
 */
using System;

namespace VirtualControlPanel.CrossPlatform.Services.FriendlyLogger
{
    public class ErrorEntry : IEntry
    {
        public ErrorEntry(string errorMessage, DateTime time)
        {
            ErrorMessage = errorMessage;
            Time = time;
        }

        public string ErrorMessage { get; private set; }

        public DateTime Time { get; set; }
    }
}
