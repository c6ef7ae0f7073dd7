/*
 * Polls a DC device on a timer for up to four values (programmed and measured voltage and
 * current), chosen by options read from the logger settings. Each reply goes to the friendly
 * logger together with the query text and its write and read times. Each quantity has a received
 * flag: a query is sent only when the previous one for that quantity has been answered, and its
 * callback sets the flag again. Timing comes from BaseSampler, and while polling, a change in the
 * app's sampler settings stops the timer, applies the new options and interval, and starts it
 * again.
 */
using System;
using System.Threading;
using VirtualControlPanel.CrossPlatform.AbstractInterfaces;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;

using FenleVik.CoreHelpers.BootstrapCore;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.CrossPlatform.Services.FriendlyLogger;

namespace VirtualControlPanel.CrossPlatform.Services.Samplers
{
    public class AutomaticDCSampler : BaseSampler
    {
        private IAppPreferenceXml AppPreference;
        private IDCProgramming Programming;
        private Mutex mutex;
        /// <summary>
        /// One flag per quantity, true when no query for it is waiting for a reply.
        /// </summary>
        private bool MeasuredVoltageReceived;
        private bool MeasuredCurrenrReceived;
        private bool ProgrammingVoltageReceived;
        private bool ProgrammingCurrenrReceived;
        private AutomaticSamplerOptions Options;
        private IFriendlyLogger FriendlyLogger;

        private string ProgrammingVoltQuery;
        private string ProgrammingCurrQuery;
        private string MeasuredVoltQuery;
        private string MeasuredCurrQuery;

        public AutomaticDCSampler(IDCProgramming programming, IAppPreferenceXml appPreferenceXml)
        {
            this.AppPreference = appPreferenceXml;
            this.Programming = programming;
            this.mutex = new Mutex();

            this.InitializeReceivedFlags();

            //read automaticSampler options from AppPreference file
            FriendlyLoggerSettings logger = this.AppPreference.GetLoggerSettings();
            // The interval setting is in seconds, so UpdateInterval turns for example 5 into a
            // 5000 ms period. Nothing is polled until StartPolling.
            AutomaticSamplerOptions automaticSamplerOptions = new AutomaticSamplerOptions()
            {
                IsEnabled = logger.GetBoolValue(logger.AutomaticSamplerEnableKey).Value,
                IncludeMeasuredVoltage = logger.GetBoolValue(logger.MeasuredVoltageEnableKey).Value,
                IncludeMeasuredCurrent = logger.GetBoolValue(logger.MeasuredCurrentEnableKey).Value,
                IncludeProgrammingVoltage = logger.GetBoolValue(logger.ProgrammingVoltageEnableKey).Value,
                IncludeProgrammingCurrent = logger.GetBoolValue(logger.ProgrammingCurrentEnableKey).Value,
                Interval = logger.GetIntValue(logger.AutomaticSamplerIntervalKey).Value
            };

            this.UpdateOptions(automaticSamplerOptions);
            this.UpdateInterval(this.Options.Interval);

            // These messages are used here for their command text; the trimmed content becomes the
            // query label stored with every log entry for that quantity.
            var ProgrammedVoltQueryIMessage = this.Programming.GetQueryVOLTageMessage(new MessageOptions(this.MeasureVoltageCallback));
            var ProgrammedCurrQueryIMessage = this.Programming.GetQueryCURRentMessage(new MessageOptions(this.MeasureVoltageCallback));
            var MeasuredVoltQueryIMessage = this.Programming.GetQueryMEASureVOLTageMessage(new MessageOptions(this.MeasureVoltageCallback));
            var MeasuredCurrQueryIMessage = this.Programming.GetQueryMEASureCURRentMessage(new MessageOptions(this.MeasureVoltageCallback));

            this.ProgrammingVoltQuery = ProgrammedVoltQueryIMessage.GetContent().Trim();
            this.ProgrammingCurrQuery = ProgrammedCurrQueryIMessage.GetContent().Trim();
            this.MeasuredVoltQuery = MeasuredVoltQueryIMessage.GetContent().Trim();
            this.MeasuredCurrQuery = MeasuredCurrQueryIMessage.GetContent().Trim();

            // Must be set before StartPolling, since BaseSampler passes Callback to the Timer it
            // creates.
            this.Callback = new TimerCallback(this.TimerFunction);
            this.FriendlyLogger = ContainerManager.Resolve<IFriendlyLogger>();
        }

        protected override TimerCallback Callback { get; set; }

        /// <summary>
        /// All four start true, so the first timer tick can send every enabled query.
        /// </summary>
        private void InitializeReceivedFlags()
        {
            this.MeasuredVoltageReceived = true;
            this.MeasuredCurrenrReceived = true;
            this.ProgrammingVoltageReceived = true;
            this.ProgrammingCurrenrReceived = true;
        }

        private void UpdateOptions(AutomaticSamplerOptions newOptions)
        {
            this.Options = newOptions;
        }

        private MessageOptions CreateMessageOption(ReceivedMessageCallback callback)
        {
            var messageOption = new MessageOptions(callback);
            messageOption.IsInteractive = false;
            return messageOption;
        }

        /// <summary>
        /// When IsEnabled is false the timer still fires but sends nothing. Each enabled quantity
        /// is queried only if its flag is true, and the flag is cleared before sending, so a slow
        /// device never gets a second query for the same quantity on top of an unanswered one.
        /// </summary>
        private void TimerFunction(object e)
        {
            if(this.Options.IsEnabled)
            {
                if (this.MeasuredVoltageReceived && this.Options.IncludeMeasuredVoltage)
                {
                    this.MeasuredVoltageReceived = false;
                    this.Programming.QueryMEASureVOLTage(this.CreateMessageOption(this.MeasureVoltageCallback));
                }

                if (this.MeasuredCurrenrReceived && this.Options.IncludeMeasuredCurrent)
                {
                    this.MeasuredCurrenrReceived = false;
                    this.Programming.QueryMEASureCURRent(this.CreateMessageOption(this.MeasureCurrentCallback));
                }

                if (this.ProgrammingVoltageReceived && this.Options.IncludeProgrammingVoltage)
                {
                    this.ProgrammingVoltageReceived = false;
                    this.Programming.QueryVOLTage(this.CreateMessageOption(this.ProgrammingVoltageCallback));
                }

                if (this.ProgrammingCurrenrReceived && this.Options.IncludeProgrammingCurrent)
                {
                    this.ProgrammingCurrenrReceived = false;
                    this.Programming.QueryCURRent(this.CreateMessageOption(this.ProgrammingCurrentCallback));
                }
            }
        }

        /// <summary>
        /// Each entry pairs the fixed query label with the device's answer and the times the query
        /// was written and the answer read.
        /// </summary>
        private void Add2Logger(string queryMessage, string answer, DateTime writeTime, DateTime readTime )
        {
            AutomaticSamplerEntry Entry = new AutomaticSamplerEntry(queryMessage, answer, writeTime, readTime);
            this.FriendlyLogger.AddEntry(Entry);
        }

        /// <summary>
        /// Only query replies are logged, but the flag is set again for any reply, so an error or
        /// other reply does not stop polling of this quantity; the other three callbacks follow the
        /// same pattern.
        /// </summary>
        private void MeasureVoltageCallback(IReceivedMessage receivedMessage)
        {
            if (receivedMessage is ReceivedQueryMessage receivedMeasureVoltage)
            {
                string answer = receivedMeasureVoltage.GetAnswer();
                this.Add2Logger(this.MeasuredVoltQuery, answer, receivedMessage.WriteTime, receivedMessage.ReadTime);
            }

            this.MeasuredVoltageReceived = true;
        }

        private void MeasureCurrentCallback(IReceivedMessage receivedMessage)
        {
            if (receivedMessage is ReceivedQueryMessage receivedMeasureCurrent)
            {
                string answer = receivedMeasureCurrent.GetAnswer();
                this.Add2Logger(this.MeasuredCurrQuery, answer, receivedMessage.WriteTime, receivedMessage.ReadTime);
            }

            this.MeasuredCurrenrReceived = true;
        }

        private void ProgrammingVoltageCallback(IReceivedMessage receivedMessage)
        {
            if (receivedMessage is ReceivedQueryMessage receivedProgrammingVoltage)
            {
                string answer = receivedProgrammingVoltage.GetAnswer();
                this.Add2Logger(this.ProgrammingVoltQuery, answer, receivedMessage.WriteTime, receivedMessage.ReadTime);
            }

            this.ProgrammingVoltageReceived = true;
        }

        private void ProgrammingCurrentCallback(IReceivedMessage receivedMessage)
        {
            if (receivedMessage is ReceivedQueryMessage receivedProgrammingCurrent)
            {
                string answer = receivedProgrammingCurrent.GetAnswer();
                this.Add2Logger(this.ProgrammingCurrQuery, answer, receivedMessage.WriteTime, receivedMessage.ReadTime);
            }

            this.ProgrammingCurrenrReceived = true;
        }

        /// <summary>
        /// Unsubscribes after the timer stops; StartPolling subscribes again, so alternating stop
        /// and start keeps a single subscription.
        /// </summary>
        public override void StopPolling()
        {
            base.StopPolling();
            this.AppPreference.AutomaticSamplerChangedEvent -= AppSetting_AutomaticSamplerChangedEvent;
            
        }

        public override void StartPolling()
        {
            base.StartPolling();
            this.AppPreference.AutomaticSamplerChangedEvent += AppSetting_AutomaticSamplerChangedEvent;
        }

        /// <summary>
        /// Stopping first disposes the old timer before the new interval is applied. The received
        /// flags are not reset, so a quantity with an unanswered query stays skipped until its
        /// reply arrives.
        /// </summary>
        private void AppSetting_AutomaticSamplerChangedEvent(object sender, Events.AutomaticSamplerChangedEventArgs e)
        {
            this.StopPolling();
            this.UpdateOptions(e.SamplerOptions);
            this.UpdateInterval(this.Options.Interval);
            this.StartPolling();
        }


    }
}
