/*
 * Bindable table row of a sequence point whose number, parameter and time are kept as plain
 * strings without parsing, each setter raising a change notification. The constructor takes them
 * in Parameter, Time, No order.
 */
using VirtualControlPanel.CrossPlatform.Models.Base;

namespace VirtualControlPanel.CrossPlatform.Models.Sequencer
{
    public class Point : BaseModel
    {
        private string no;
        private string parameter;
        private string time;
        #region Constructors
        public Point(string Parameter, string Time, string No)
        {
            this.Parameter = Parameter;
            this.Time = Time;
            this.No = No;
        }

        #endregion
        public string No { get => no; set { no = value; OnPropertyChanged("No"); } }

        public string Parameter { get => parameter; set { parameter = value; OnPropertyChanged("Parameter"); } }

        public string Time { get => time; set { time = value; OnPropertyChanged("Time"); } }
    }
}
