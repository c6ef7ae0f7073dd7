/*
 * Activity Log tab that mirrors logger output into one bindable Display string. The constructor
 * subscribes to new-log events. InitializeViewModel clears Display and replays the logger's stored
 * content line by line. Every message, live or replayed, is appended with a local timestamp prefix
 * and a newline.
 */
namespace VirtualControlPanel.GUI.ViewModels.ActivityLog
{
    #region Using \ UsingStatic Directive
    using System;
    using System.Threading.Tasks;
    using FenleVik.CoreHelpers.Logger;
    using VirtualControlPanel.GUI.ViewModels.Base;
    #endregion

    internal class ActivityLogViewModel : ConstantBaseViewModel
    {
        #region Constants
        private const string Name = "Activity Log";
        #endregion

        #region Constructors
        public ActivityLogViewModel()
        {
            LoggerHelper.NewLogMessageEvent += FireOnLogMessage;
            TabName = Name;
        }
        #endregion

        #region Properties
        private string display;

        public string Display
        {
            get { return display; }
            set { display = value; OnPropertyChanged("Display"); }
        }
        #endregion

        #region Functions
        private void FireOnLogMessage(object sender, NewLogMessageEvent e)
        {
            // IsNullOrWhiteSpace already covers null and empty. Live messages that are blank or
            // whitespace only are dropped.
            if (!string.IsNullOrEmpty(e.Message) && !string.IsNullOrWhiteSpace(e.Message))
            {
                UpdateDisplay(e.Message);
            }
        }

        private void UpdateDisplay(string Message)
        {
            // Each append rebuilds the whole string and raises a property change, so the bound
            // view refreshes once per message.
            Display += (GetTimeStamp() + " | " + Message + Environment.NewLine);
        }

        private string GetTimeStamp()
        {
            DateTime CurrentTime = DateTime.Now;
            // The format is year-month-day hour:minute:second.fraction. "00" pads to at least two
            // digits, and milliseconds use "0000", so 7 ms prints as "0007".
            string TimeStamp = CurrentTime.Year.ToString("00") + "-" + CurrentTime.Month.ToString("00") + "-" + CurrentTime.Day.ToString("00") + " " +
                                       CurrentTime.Hour.ToString("00") + ":" + CurrentTime.Minute.ToString("00") + ":" + CurrentTime.Second.ToString("00") + "." + CurrentTime.Millisecond.ToString("0000");
            return TimeStamp;
        }
        #endregion

        #region Inherit Methods
        public override async Task InitializeViewModel()
        {
            Display = string.Empty;
            string AllMessages = LoggerHelper.GetVariableLogContent();
            if (!string.IsNullOrEmpty(AllMessages) && !string.IsNullOrWhiteSpace(AllMessages))
            {
                // StringSplitOptions.None keeps empty entries. Unlike live events, a trailing
                // newline in the stored content yields a final empty line that still gets a
                // timestamp.
                var Lines = AllMessages.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
                foreach (var Message in Lines)
                {
                    UpdateDisplay(Message);
                }
            }
        }
        #endregion
    }
}
