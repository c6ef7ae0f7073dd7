/*
 * Plays a queue of waveform functions on a DC power supply as voltage or current set-points.
 * StartWaveform loads the first wave with ConfigWave and runs ExecuteStep on a background thread
 * about every millisecond. Each step samples the current wave at the elapsed time and clamps it to
 * between 0 and MaxValue. It sends a set command plus a query only when the sample moved by at
 * least one resolution step, then waits for a set reply before sending again. When a wave's
 * duration passes the next one is loaded, and an empty queue either replays the played waves or
 * ends the sequence, according to Counter, AutoRepeat and Infinity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using VirtualControlPanel.CrossPlatform.Enums;
using VirtualControlPanel.CrossPlatform.Events;
using VirtualControlPanel.CrossPlatform.Helpers;
using VirtualControlPanel.CrossPlatform.Models.Base;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.Products.Enums;
using VirtualControlPanel.Products.Interfaces;

namespace VirtualControlPanel.CrossPlatform.Models.Waveform
{
    public class WaveformManager
    {
        /// <summary>
        /// Set-point steps per product series, used to turn a rated value into the smallest change
        /// worth sending; for any other series NumberOfSteps stays 0.
        /// </summary>
        private const int GenesysPlusSteps = 53260;
        private const int ZPlusSteps = 60000;
        private const int GenesysSteps = 60000;
        private const int DefaultCounter = 1;
        private readonly IDCProgramming Programming;
        private List<IWaveformFunction> Waveforms;
        /// <summary>
        /// Waves already played in the current pass, in play order; they become the queue again
        /// when a pass is repeated.
        /// </summary>
        private List<IWaveformFunction> RepeatWaveforms;
        private IWaveformFunction CurrentWave;
        private DateTime StartWaveformTime;
        private WaveformPoint LastSentPoint;
        private readonly double RatedVoltage;
        private readonly double MaxVoltage;
        private readonly double RatedCurrent;
        private readonly double MaxCurrent;
        private double MaxValue;
        private double Resolution;
        private readonly int NumberOfSteps;
        /// <summary>
        /// Volatile because these flags are shared between the caller's thread and the worker
        /// thread.
        /// </summary>
        private volatile bool Cancel = false;
        private volatile bool Running = false;
        /// <summary>
        /// Pass number, starting at 1; compared with Counter to decide whether to repeat.
        /// </summary>
        private int Iteration = 1;

        //this flags checks whether SCPI command is executed or not
        private bool IsCommandExecuted = true;
        private int WaveNumber = 0;
        public bool Infinity { get; set; }
        public int Counter { get; set; } = DefaultCounter;
        public bool AutoRepeat { get; set; }
        public event WaveformStartedEventHandler WaveformStartedEvent;
        public event WaveformStoppedEventHandler WaveformStoppedEvent;
        public event WaveformIterationEventHandler WaveformIterationEvent;

        public WaveformManager(IEnumerable<IWaveformFunction> Waveforms, IDeviceAccess deviceAccess)
        {
            // Copied so ConfigWave can remove entries without touching the caller's sequence.
            this.Waveforms = Waveforms.ToList();
            RepeatWaveforms = new List<IWaveformFunction>();
            Programming = deviceAccess.Programming as IDCProgramming;

            var product = deviceAccess.Product as IDCSeries;

            if (double.TryParse(product.GetRatedVoltage(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double ratedVoltage))
            {
                RatedVoltage = ratedVoltage;
            }
            if (double.TryParse(product.GetRatedCurrent(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double ratedCurrent))
            {
                RatedCurrent = ratedCurrent;
            }
            // Maximum values are parsed with the current culture, unlike the rated values above; a
            // failed parse leaves any of these four values at 0.
            if (double.TryParse(product.GetMaxVoltage(), out double maxVoltage))
            {
                MaxVoltage = maxVoltage;
            }
            if (double.TryParse(product.GetMaxCurrent(), out double maxCurrent))
            {
                MaxCurrent = maxCurrent;
            }

            if (deviceAccess.Product.GetSeries() == ESeries.GenesysPlusDC)
            {
                NumberOfSteps = WaveformManager.GenesysPlusSteps;
            }
            else if (deviceAccess.Product.GetSeries() == ESeries.ZPlus)
            {
                NumberOfSteps = WaveformManager.ZPlusSteps;
            }
            else if (deviceAccess.Product.GetSeries() == ESeries.Genesys)
            {
                NumberOfSteps = WaveformManager.GenesysSteps;
            }
        }

        public void StartWaveform()
        {
            CrossPlatformLogger.LogToFile("Start Waveform Sequence: " + DateTime.Now.ToString("mm:ss.ffff", System.Globalization.CultureInfo.InvariantCulture));
            ConfigWave();
            PublishWaveformIterationEvent(Counter, Iteration, Infinity);
            Running = true;
            PublishWaveformStartedEvent();
            // Worker loop; it ends when ExecuteStep returns false, after cancellation or after the
            // last pass.
            new Thread(() =>
            {
                while (ExecuteStep())
                {
                    Thread.Sleep(1);
                }
            }).Start();
        }

        /// <summary>
        /// Only raises the flag; the worker notices it on its next step, sets Running to false and
        /// raises WaveformStoppedEvent from the worker thread.
        /// </summary>
        public void StopWaveform()
        {
            Cancel = true;
        }

        public bool IsWaveformRunning()
        {
            return Running;
        }

        private MessageOptions CreateDefaultOptions(ReceivedMessageCallback callback)
        {
            return new MessageOptions(callback);
        }
        private void SequenceDone()
        {
            Running = false;
            PublishWaveformStoppedEvent();
        }
        private bool ConfigWave()
        {
            if (Waveforms.Count() > 0)
            {
                CurrentWave = Waveforms[0];
                WaveNumber++;
                // Kept for a later repeat before it is removed from the queue.
                RepeatWaveforms.Add(CurrentWave);
                Waveforms.RemoveAt(0);
                if (CurrentWave.Mode == EWaveformMode.Voltage)
                {
                    // Example: a rating of 60 V over 60000 steps gives a resolution of 0.001 V.
                    Resolution = RatedVoltage / NumberOfSteps;
                    MaxValue = MaxVoltage;
                }
                else if (CurrentWave.Mode == EWaveformMode.Current)
                {
                    Resolution = RatedCurrent / NumberOfSteps;
                    MaxValue = MaxCurrent;
                }
                // A NaN point marks that nothing has been sent for this wave yet, so its first
                // sample is always sent; the clock also restarts here.
                LastSentPoint = new WaveformPoint();
                StartWaveformTime = DateTime.Now;
                return true;
            }
            return false;
        }
        private bool ExecuteStep()
        {
            if (Cancel)
            {
                SequenceDone();
                return false;
            }
            // Waits for the set reply; elapsed time keeps running meanwhile, so samples that fall
            // in the wait are never sent.
            if (!IsCommandExecuted)
            {
                return true;
            }
            // Milliseconds since the current wave started, truncated to whole units.
            ulong timeDiff = (ulong)(DateTime.Now - StartWaveformTime).TotalMilliseconds;
            if (timeDiff <= CurrentWave.Duration)
            {
                var currentPoint = CurrentWave.GetValue(timeDiff);
                // Example: with resolution 0.001 and 5.000 last sent, a sample of 5.0008 is
                // skipped and 5.0012 is sent. The comparison uses the unclamped value stored
                // below.
                if ((Double.IsNaN(LastSentPoint.Value) && Double.IsNaN(LastSentPoint.Time)) || Math.Abs(currentPoint.Value - LastSentPoint.Value) >= Resolution)
                {
                    LastSentPoint = currentPoint;
                    if (currentPoint.Value > MaxValue)
                    {
                        currentPoint = new WaveformPoint(currentPoint.Time, MaxValue);
                    }
                    else if (currentPoint.Value < 0.0)
                    {
                        currentPoint = new WaveformPoint(currentPoint.Time, 0.0);
                    }
                    SendValue(currentPoint);
                }
            }
            else
            {
                // Loading the next wave is all this branch needs; sampling resumes on the next
                // step.
                if (ConfigWave())
                {
                }
                else if (IsCounterDone())
                {
                    SequenceDone();
                    return false;
                }
                else
                {
                    InitialBeforeRepeat();
                }
            }
            return true;
        }

        private void SetMessageCallback(IReceivedMessage receivedMessage)
        {
            // Only a set reply releases the wait; other reply types leave the flag as it is.
            if (receivedMessage is ReceivedSetMessage)
            {
                IsCommandExecuted = true;
            }
        }
        private bool IsCounterDone()
        {
            // Example: Counter 3 ends the sequence after pass 3; with AutoRepeat or Infinity set,
            // it never ends here.
            return !AutoRepeat && !Infinity && Iteration == Counter;
        }

        private void InitialBeforeRepeat()
        {
            Iteration++;
            if (RepeatWaveforms != null && RepeatWaveforms.Count > 0)
            {
                // The queue is empty at this point, so swapping the lists replays the same waves
                // in their original order.
                Waveforms = RepeatWaveforms;
                RepeatWaveforms = new List<IWaveformFunction>();
            }
            // Here AutoRepeat counts as infinite for listeners, whereas StartWaveform reports only
            // Infinity.
            PublishWaveformIterationEvent(Counter, Iteration, Infinity || AutoRepeat);
        }
        private void SendValue(WaveformPoint point)
        {
            var mode = CurrentWave.Mode;

            // Rounded to three decimals, so 12.34567 becomes 12.346; it is formatted below with
            // the invariant culture, so the decimal separator is always a point.
            var value = Math.Round(point.Value, 3);

            // Cleared before sending so the worker waits; SetMessageCallback sets it again when
            // the set reply arrives.
            IsCommandExecuted = false;
            var options = CreateDefaultOptions(new ReceivedMessageCallback(SetMessageCallback));

            options.PostDelay = 0;
            options.PreDelay = 0;
            ISendMessage sendMessage = null;
            ISendMessage queryMessage = null;
            if (mode == EWaveformMode.Voltage)
            {
                sendMessage = Programming.GetSetVOLTageMessage(value.ToString(System.Globalization.CultureInfo.InvariantCulture), options);
                queryMessage = Programming.GetQueryVOLTageMessage(options);
            }
            else if (mode == EWaveformMode.Current)
            {
                sendMessage = Programming.GetSetCURRentMessage(value.ToString(System.Globalization.CultureInfo.InvariantCulture), options);
                queryMessage = Programming.GetQueryCURRentMessage(options);
            }
            // The set command goes out first, then the matching query, both with zero delays and
            // the same callback.
            Programming.SetTerminalMessage(sendMessage.GetContent(), options);
            Programming.QueryTerminalMessage(queryMessage.GetContent(), options);
        }

        private void PublishWaveformStartedEvent()
        {
           WaveformStartedEvent?.Invoke(this, new WaveformStartedEvent());
        }

        private void PublishWaveformStoppedEvent()
        {
           WaveformStoppedEvent?.Invoke(this, new WaveformStoppedEvent());
        }

        private void PublishWaveformIterationEvent(int counter, int iterations, bool isInfinity)
        {
           WaveformIterationEvent?.Invoke(this, new WaveformIterationEvent(counter, iterations, isInfinity));
        }

    }

    /// <summary>
    /// Time and value of a waveform sample; the NaN defaults mean that no value has been set yet.
    /// </summary>
    public class WaveformPoint
    {
        public WaveformPoint(double time = Double.NaN, double Value = Double.NaN)
        {
            this.Value = Value;
            this.Time = time;
        }
        public double Time { get; private set; }
        public double Value { get; private set; }
    }
}
