/*
 * Adds the register-based point upload and the status poll on top of the shared sequencer flow.
 * WriteParameterValues sends the values and calls SendTimeValues. WriteTimeValues sends the times
 * and the point count, and acceptance of the count starts a chain of upload commands, values first
 * and times second, that ends in WriteTTLTCommand. A rejection at any link shows the device's
 * message, sets StoreEnable and ends the chain. TimerFunction, installed as the timer callback in
 * the constructor, sends a status query only while ShouldCheckSequencerState is set.
 */
using System.Collections.Generic;
using System.Linq;
using VirtualControlPanel.CrossPlatform.Models.Sequencer;
using VirtualControlPanel.CrossPlatform.Services.WavefornTable;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.GUI.ViewModels.Base;

namespace VirtualControlPanel.GUI.ViewModels.DC.Sequencer.GenesysPlus
{
    internal class GenesysPlusRegistersSequencerViewModel : BaseGenesysPlusSequencerViewModel
    {
        #region Constructor
        public GenesysPlusRegistersSequencerViewModel(SequencerChartViewModel sequencerChartViewModel, IWaveformTableService waveformTableService) : base(waveformTableService)
        {
            // Polling runs through TimerFunction, which starts out free to query because the base
            // class initialises the gate as set.
            OnTimerElapsed = TimerFunction;
            SequencerChart = sequencerChartViewModel;
        } 
        #endregion Constructor

        #region SetPoints
        /// <summary>
        /// Pairs the two lists by index into 1-based cells. X [1, 2] with Y [5, 10] gives ("5",
        /// "1", "1") and ("10", "2", "2"), in the order value, time, cell. YPoints must hold at
        /// least as many items as XPoints, and a null list yields no points.
        /// </summary>
        protected override IEnumerable<Point> CreateSetPoints(IEnumerable<double> XPoints, IEnumerable<double> YPoints)
        {
            List<Point> Points = new List<Point>();
            if (XPoints != null && YPoints != null)
            {
                for (int i = 0; i < XPoints.Count(); i++)
                {
                    string parameter = YPoints.ElementAt(i).ToString();
                    string time = XPoints.ElementAt(i).ToString();
                    string cellNumber = (i + 1).ToString();
                    Points.Add(new Point(parameter, time, cellNumber));
                }
            }
            return Points;
        }
        protected override void WriteParameterValues(IEnumerable<string> ParameterValues)
        {
            // Values go out with no handler, and the time values follow straight away. Null or
            // empty values, or no matching source and mode, skip directly to the TTL trigger
            // command. Voltage is checked before current, and list before wave.
            if (ParameterValues != null && ParameterValues.Count() > 0)
            {
                if (VoltageMode)
                {
                    if (ListMode)
                    {
                        Programming.SetLISTVOLTage(ParameterValues, GetInteractiveMsgOptin(null));
                        SendTimeValues();
                        return;
                    }
                    if (WaveMode)
                    {
                        Programming.SetWAVEVOLTage(ParameterValues, GetInteractiveMsgOptin(null));
                        SendTimeValues();
                        return;
                    }
                }
                else if (CurrentMode)
                {
                    if (ListMode)
                    {
                        Programming.SetLISTCURRent(ParameterValues, GetInteractiveMsgOptin(null));
                        SendTimeValues();
                        return;
                    }
                    if (WaveMode)
                    {
                        Programming.SetWAVECURRent(ParameterValues, GetInteractiveMsgOptin(null));
                        SendTimeValues();
                        return;
                    }
                }
            }
            WriteTTLTCommand();
        }
        protected override void WriteTimeValues(IEnumerable<string> TimeValues)
        {
            // Wave is checked before list here. The point count sent is the number of time values,
            // so three dwell times send "3", and its answer goes to IsNumberOfThePointsAccepted,
            // which starts the uploads.
            if (TimeValues != null && TimeValues.Count() > 0)
            {
                if (WaveMode)
                {
                    Programming.SetWAVETIME(TimeValues, GetInteractiveMsgOptin(null));
                    Programming.SetNumberOfThePoints(TimeValues.Count().ToString(), GetInteractiveMsgOptin(IsNumberOfThePointsAccepted));
                    return;
                }
                if (ListMode)
                {
                    Programming.SetLISTDWELL(TimeValues, GetInteractiveMsgOptin(null));
                    Programming.SetNumberOfThePoints(TimeValues.Count().ToString(), GetInteractiveMsgOptin(IsNumberOfThePointsAccepted));
                    return;
                }
            }
            WriteTTLTCommand();
        }

        /// <summary>
        /// Second upload link: once the values upload is accepted, the time upload follows. List
        /// mode uploads dwell times and wave mode uploads wave times, using the same command
        /// whether voltage or current is active.
        /// </summary>
        protected override void IsValuesAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage ReceivedSetMessage)
                {
                    if (!ReceivedSetMessage.IsCommandAccepted())
                    {
                        StoreEnable = true;
                        BaseViewModel.NotifyErrorMessage(ReceivedSetMessage.GetReceivedValidationOriginalMessage());
                    }
                    else
                    {
                        MessageOptions storageOptin = GetInteractiveMsgOptin(IsTimeAccepted);
                        if (VoltageMode)
                        {
                            if (ListMode)
                            {
                                Programming.SetUploadLISTDWELL(storageOptin);
                            }
                            else if (WaveMode)
                            {
                                Programming.SetUploadWAVETIME(storageOptin);
                            }
                        }
                        else if (CurrentMode)
                        {
                            if (ListMode)
                            {
                                Programming.SetUploadLISTDWELL(storageOptin);
                            }
                            else if (WaveMode)
                            {
                                Programming.SetUploadWAVETIME(storageOptin);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Last upload link: an accepted time upload moves on to the TTL trigger command.
        /// </summary>
        protected override void IsTimeAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage ReceivedSetMessage)
                {
                    if (!ReceivedSetMessage.IsCommandAccepted())
                    {
                        StoreEnable = true;
                        BaseViewModel.NotifyErrorMessage(ReceivedSetMessage.GetReceivedValidationOriginalMessage());
                    }
                    else
                    {
                        WriteTTLTCommand();
                    }
                }
            }
        }
        /// <summary>
        /// First upload link: once the point count is accepted, the values upload for the active
        /// source and mode is sent, and its answer goes to IsValuesAccepted.
        /// </summary>
        private void IsNumberOfThePointsAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage ReceivedSetMessage)
                {
                    if (!ReceivedSetMessage.IsCommandAccepted())
                    {
                        StoreEnable = true;
                        BaseViewModel.NotifyErrorMessage(ReceivedSetMessage.GetReceivedValidationOriginalMessage());
                    }
                    else
                    {
                        MessageOptions storageOptin = GetInteractiveMsgOptin(IsValuesAccepted);
                        if (VoltageMode)
                        {
                            if (ListMode)
                            {
                                Programming.SetUploadLISTVOLTage(storageOptin);
                            }
                            else if (WaveMode)
                            {
                                Programming.SetUploadWAVEVOLTage(storageOptin);
                            }
                        }
                        else if (CurrentMode)
                        {
                            if (ListMode)
                            {
                                Programming.SetUploadLISTCURRent(storageOptin);
                            }
                            else if (WaveMode)
                            {
                                Programming.SetUploadWAVECURRent(storageOptin);
                            }
                        }
                    }
                }
            }
        } 
        #endregion SetPoints
        
        public override async System.Threading.Tasks.Task InitializeViewModel()
        {
            await base.InitializeViewModel();

            // Fixed limits of 0 to 10 are assigned once the base initialisation has finished; that
            // initialisation also sends the device limit queries.
            MinTriggerDelay = 0;
            MaxTriggerDelay = 10;
        }

        #region IntervalCommands
        private void TimerFunction(object a)
        {
            // The gate is cleared before the query is sent, so later ticks send nothing until
            // UpdateSequencerState answers and reopens it. The status query uses non-interactive
            // message options.
            if (ShouldCheckSequencerState)
            {
                ShouldCheckSequencerState = false;
                Programming.QuerySTATusOPERationCONDition(GetNonInteractiveMsgOptin(UpdateSequencerState));
            }
        }
        #endregion IntervalCommands
    }
}
