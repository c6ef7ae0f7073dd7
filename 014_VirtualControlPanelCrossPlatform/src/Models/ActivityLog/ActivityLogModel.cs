/*
 * Holds a bindable text log. Each UpdateDisplay call appends one timestamped line to Display and
 * raises a change for the whole string. InitializeModel clears the text and then replays the
 * content of LoggerHelper's variable log, one display line per newline-separated entry.
 */
using System;
using System.Threading.Tasks;
using FenleVik.CoreHelpers.Logger;
using VirtualControlPanel.CrossPlatform.Models.Base;

namespace VirtualControlPanel.CrossPlatform.Models.ActivityLog
{
    public class ActivityLogModel : BaseModel
    {
        public ActivityLogModel()
        {

        }

        private string display;

        public string Display
        {
            get => display;
            set
            {
                display = value;
                OnPropertyChanged(nameof(Display));
            }
        }

        public void UpdateDisplay(string Message)
        {
            // Each call builds a new, longer string, so the cost of an append grows with the log's
            // length.
            Display += GetTimeStamp() + " | " + Message + Environment.NewLine;
        }

        private string GetTimeStamp()
        {
            DateTime now = DateTime.Now;

            string year = now.Year.ToString("00");
            string month = now.Month.ToString("00");
            string day = now.Day.ToString("00");
            string hour = now.Hour.ToString("00");
            string minute = now.Minute.ToString("00");
            string second = now.Second.ToString("00");
            // Milliseconds are padded to four digits, so 7 ms becomes "0007". The "00" format on
            // the year leaves a four-digit year unchanged.
            string ms = now.Millisecond.ToString("0000");

            return year + "-" + month + "-" + day + " " + hour + ":" + minute + ":" + second + "." + ms;
        }

        /// <summary>
        /// Contains no await, so the whole replay runs on the caller's thread before the returned
        /// task completes.
        /// </summary>
        public virtual async Task InitializeModel()
        {
            Display = string.Empty;

            var logValues = LoggerHelper.GetVariableLogContent();

            if(!string.IsNullOrEmpty(logValues) && !string.IsNullOrWhiteSpace(logValues))
            {
                // StringSplitOptions.None keeps empty pieces, so a trailing newline in the log
                // adds a final line that has only a timestamp.
                var individualLogValues = logValues.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);

                foreach(var logValue in individualLogValues)
                {
                    UpdateDisplay(logValue);
                }
            }
        }
    }
}
