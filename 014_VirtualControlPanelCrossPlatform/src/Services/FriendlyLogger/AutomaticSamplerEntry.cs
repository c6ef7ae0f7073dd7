/*
 * Holds one automatic-sampler exchange for the logger: the query sent, the answer received, and
 * the write and read times, all fixed at construction because the setters are private.
 */
using System;

namespace VirtualControlPanel.CrossPlatform.Services.FriendlyLogger
{
    public class AutomaticSamplerEntry : IEntry
    {
        public AutomaticSamplerEntry(string queryMessage, string answer, DateTime writeTime, DateTime readTime)
        {
            QueryMessage = queryMessage;
            Answer = answer;
            WriteTime = writeTime;
            ReadTime = readTime;
        }

        public string QueryMessage { get; private set; }

        public string Answer { get; private set; }
        public DateTime WriteTime { get; private set; }

        public DateTime ReadTime { get; private set; }
    }
}
