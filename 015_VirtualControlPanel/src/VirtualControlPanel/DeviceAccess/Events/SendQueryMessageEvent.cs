/*
 * Immutable event data for one query exchange: the query text, the answer text, and the times the
 * query was written and the answer was read.
 */
using System;

namespace VirtualControlPanel.DeviceAccess.Events
{
    public class SendQueryMessageEvent : EventArgs
    {
        readonly string query, answer;
        /// <summary>
        /// Both times come from the caller as given, and nothing here checks that the read time
        /// follows the write time.
        /// </summary>
        readonly DateTime write, read;



        public SendQueryMessageEvent(string queryMessage, string queryAnswer, DateTime writeTime, DateTime readTime)
        {
            this.query = queryMessage;
            this.answer = queryAnswer;
            this.write = writeTime;
            this.read = readTime;

        }

        public string QueryMessage
        {
            get { return query; }
        }
        public string QueryAnswer
        {
            get { return answer; }
        }

        public DateTime WriteTime
        {
            get { return write; }
        }

        public DateTime ReadTime
        {
            get { return read; }
        }
    }
}
