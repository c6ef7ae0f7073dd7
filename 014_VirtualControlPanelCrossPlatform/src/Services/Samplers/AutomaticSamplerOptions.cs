/*
 * Settings for the automatic sampler: a master switch, one switch per polled quantity, and the
 * polling interval in seconds, all off or zero by default.
 */
namespace VirtualControlPanel.CrossPlatform.Services.Samplers
{
    public class AutomaticSamplerOptions
    {
        public AutomaticSamplerOptions()
        {
            this.IsEnabled = false;
            this.IncludeMeasuredVoltage = false;
            this.IncludeMeasuredCurrent = false;
            this.IncludeProgrammingVoltage = false;
            this.IncludeProgrammingCurrent = false;
            this.Interval = 0;
        }

        public bool IsEnabled { get; set; }
        public bool IncludeMeasuredVoltage { get; set; }
        public bool IncludeMeasuredCurrent { get; set; }
        public bool IncludeProgrammingVoltage { get; set; }
        public bool IncludeProgrammingCurrent { get; set; }
        /// <summary>
        /// Seconds; AutomaticDCSampler multiplies this by 1000 to get the timer period.
        /// </summary>
        public int Interval { get; set; }
    }
}
