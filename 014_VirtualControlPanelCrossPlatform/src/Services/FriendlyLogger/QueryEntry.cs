/*
 * Holds one query exchange for the logger: the query text, its answer, and the write and read
 * times, all fixed at construction because the setters are private.
 */
using System;

namespace VirtualControlPanel.CrossPlatform.Services.FriendlyLogger
{
    public class QueryEntry : IEntry
    {
        public QueryEntry(string queryMessage, string answer, DateTime writeTime, DateTime readTime)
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
