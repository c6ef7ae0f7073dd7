/*
 * One row of a message log. It keeps the raw time privately and exposes two prefixed texts:
 * Message with local time to milliseconds, and FullMessage with the culture's default date and
 * time. Only Color raises a property change.
 */
using System;
using VirtualControlPanel.CrossPlatform.Models.Base;

namespace VirtualControlPanel.CrossPlatform.Models.FriendlyLogger
{
    public class LoggerRowModel : BaseModel
    {
        public LoggerRowModel(string message, string color, string fontWeight, DateTime dateTime)
        {
            DateTime = dateTime;
            // At 14:03:07.045 local time the prefix is "14:03:07:045 :  ", with a colon before the
            // milliseconds instead of a dot.
            Message = CreateMessage(message, DateTime.ToLocalTime().ToString("HH:mm:ss:fff"));
            FullMessage = CreateMessage(message, DateTime.ToLocalTime().ToString());
            Color = color;
            FontWeight = fontWeight;
        }

        private string CreateMessage(string message, string time)
        {
            return time + " :  " + message;
        }

        private DateTime DateTime { get; set; }

        private string color;

        public string Color
        {
            get => color;
            set
            {
                color = value;
                OnPropertyChanged(nameof(Color));
            }
        }

        public string Message { get; set; }

        public string FullMessage { get; set; }

        public string FontWeight { get; set; }
    }
}
