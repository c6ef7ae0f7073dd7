/*
 * Wraps one IWaveformFunction as a bindable list item: the constructor copies the function's name,
 * a multi-line text summary of its parameters and a mode title into properties whose setters raise
 * change notifications. Two lazily created commands turn delete and edit requests into events that
 * carry the item's WaveformNumber, plus the function itself for edits. The item removes and edits
 * nothing itself; subscribers do that work. Description is built only in the constructor, so later
 * changes to the function's parameters appear only if Description is reassigned.
 */
using System;
using FenleVik.CoreHelpers.UI;
using System.Windows.Input;
using VirtualControlPanel.CrossPlatform.Events;
using VirtualControlPanel.CrossPlatform.Enums;
using VirtualControlPanel.CrossPlatform.MVVMHelpers;

namespace VirtualControlPanel.CrossPlatform.Models.Waveform
{
    public class WaveformFunction : SynchronizeDispatcher
    { 
        private ICommand deleteWaveCommand;
        private ICommand editWaveCommand;

        /// <summary>
        /// Converts a fractional duty cycle to a percentage for display. For example, 0.25 * 100
        /// gives 25, shown as "Duty Cycle : 25%".
        /// </summary>
        private const int FullPercentageScale = 100;

        /// <summary>
        /// These are display captions; the {0} placeholders in the patterns are filled by
        /// FormatString with already formatted values.
        /// </summary>
        private const string CurrentTitle = "Current";
        private const string VoltageTitle = "Voltage";
        private const string AmplitudeTitle = "Amplitude : {0}";
        private const string FrequencyTitle = "Frequency : {0}";
        private const string StartOffsetTitle = "Start Offset : {0}";
        private const string EndOffsetTitle = "End Offset : {0}";
        private const string DurationTitle = "Duration : {0}";
        private const string DutyCycleTitle = "Duty Cycle : {0}%";
        private const string PhaseTitle = "Phase : {0}";

        public IWaveformFunction Function { get; private set; }

        public ICommand DeleteWaveCommand
        {
            get
            {
                // The command is created on first access and then reused, so every binding gets
                // the same instance.
                if(deleteWaveCommand == null)
                {
                    deleteWaveCommand = new RelayCommand(() => DeleteWaveExecute());
                }

                return deleteWaveCommand;
            }
        }

        private void DeleteWaveExecute()
        {
            // With no subscriber, the null-conditional call does nothing. The event carries only
            // the number, so a handler must find the item by WaveformNumber.
            RemoveWaveformEvent?.Invoke(this, new RemoveWaveformEvent(WaveformNumber));
        }

        public ICommand EditWaveCommand
        {
            get
            {
                if (editWaveCommand == null)
                {
                    editWaveCommand = new RelayCommand(() => EditWaveExecute());
                }

                return editWaveCommand;
            }
        }

        private void EditWaveExecute()
        {
            // The function object itself is passed along, so a handler can read its current
            // parameters without looking it up.
            EditWaveformEvent?.Invoke(this, new EditWaveformEvent(WaveformNumber, Function));
        }

        private string description;
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
                OnPropertyChanged("Description");
            }
        }

        private int waveformNumber;
        public int WaveformNumber
        {
            get
            {
                return waveformNumber;
            }
            set
            {
                waveformNumber = value;
                OnPropertyChanged("WaveformNumber");
            }
        }

        private string name;
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
                OnPropertyChanged("Name");
            }
        }

        private string mode;
        public string Mode
        {
            get
            {
                return mode;
            }
            set
            {
                mode = value;
                OnPropertyChanged("Mode");
            }
        }

        /// <summary>
        /// Environment.NewLine gives "\r\n" on Windows and "\n" on Unix-like systems, so line
        /// breaks in Description follow the running platform.
        /// </summary>
        private readonly string NewLine = Environment.NewLine;

        /// <summary>
        /// Function must be assigned first, because Name, Description and the mode check all read
        /// it. A null function makes the WaveName call throw. If the mode is neither Current nor
        /// Voltage, Mode stays null.
        /// </summary>
        public WaveformFunction(IWaveformFunction Function, int waveformNumber)
        {
            this.Function = Function;
            Name = this.Function.WaveName();
            Description = CreateDescription(this.Function);
            WaveformNumber = waveformNumber;

            if(Function.Mode == EWaveformMode.Current)
            {
                Mode = CurrentTitle;
            }
            else if(Function.Mode == EWaveformMode.Voltage)
            {
                Mode = VoltageTitle;
            }
        }

        private string FormatString(string pattern,string param)
        {
            return string.Format(pattern, param);
        }

        /// <summary>
        /// The concrete type is tested in a fixed order, and the first match decides the text:
        /// linear gives three lines, sine, triangle and sawtooth give six, and square gives seven.
        /// Any other type yields an empty string. Lines are joined with NewLine, and the last line
        /// has no trailing separator.
        /// </summary>
        private string CreateDescription(IWaveformFunction function)
        {
            string description = string.Empty;

            LinearWaveformFunction lf = function as LinearWaveformFunction;
            if(lf != null)
            {
                // Numbers go through ToString without a culture argument, so separators follow the
                // current culture. For example, 1.5 may appear as "1,5".
                description += FormatString(StartOffsetTitle, lf.Start.ToString()) + NewLine;
                description += FormatString(EndOffsetTitle, lf.End.ToString()) + NewLine;
                // This is the last linear line, so it has no NewLine appended.
                description += FormatString(DurationTitle, lf.Duration.ToString());
            }
            else
            {
                SineWaveformFunction sf = function as SineWaveformFunction;
                if(sf != null)
                {
                    description += FormatString(StartOffsetTitle, sf.Start.ToString()) + NewLine;
                    description += FormatString(EndOffsetTitle, sf.End.ToString()) + NewLine;
                    description += FormatString(DurationTitle, sf.Duration.ToString()) + NewLine;
                    description += FormatString(AmplitudeTitle, sf.Amplitude.ToString()) + NewLine;
                    description += FormatString(FrequencyTitle, sf.Frequency.ToString()) + NewLine;
                    description += FormatString(PhaseTitle, sf.Phase.ToString());
                }
                else
                {
                    TriangleWaveformFunction tf = function as TriangleWaveformFunction;
                    if(tf != null)
                    {
                        description += FormatString(StartOffsetTitle, tf.Start.ToString()) + NewLine;
                        description += FormatString(EndOffsetTitle, tf.End.ToString()) + NewLine;
                        description += FormatString(DurationTitle, tf.Duration.ToString()) + NewLine;
                        description += FormatString(AmplitudeTitle, tf.Amplitude.ToString()) + NewLine;
                        description += FormatString(FrequencyTitle, tf.Frequency.ToString()) + NewLine;
                        description += FormatString(PhaseTitle, tf.Phase.ToString());
                    }
                    else
                    {
                        SawtoothWaveformFunction svf = function as SawtoothWaveformFunction;
                        if(svf != null)
                        {
                            description += FormatString(StartOffsetTitle, svf.Start.ToString()) + NewLine;
                            description += FormatString(EndOffsetTitle, svf.End.ToString()) + NewLine;
                            description += FormatString(DurationTitle, svf.Duration.ToString()) + NewLine;
                            description += FormatString(AmplitudeTitle, svf.Amplitude.ToString()) + NewLine;
                            description += FormatString(FrequencyTitle, svf.Frequency.ToString()) + NewLine;
                            description += FormatString(PhaseTitle, svf.Phase.ToString());
                        }
                        else
                        {
                            SquareWaveformFunction sqf = function as SquareWaveformFunction;
                            if(sqf != null)
                            {
                                description += FormatString(StartOffsetTitle, sqf.Start.ToString()) + NewLine;
                                description += FormatString(EndOffsetTitle, sqf.End.ToString()) + NewLine;
                                description += FormatString(DurationTitle, sqf.Duration.ToString()) + NewLine;
                                description += FormatString(AmplitudeTitle, sqf.Amplitude.ToString()) + NewLine;
                                description += FormatString(FrequencyTitle, sqf.Frequency.ToString()) + NewLine;
                                description += FormatString(PhaseTitle, sqf.Phase.ToString()) + NewLine;
                                // The duty cycle is scaled before it is formatted, and the "%"
                                // comes from the pattern rather than from the number.
                                description += FormatString(DutyCycleTitle, (sqf.DutyCycle * FullPercentageScale).ToString());
                            }
                        }
                    }
                }
            }

            // An unmatched function type leaves this as string.Empty, not null.
            return description;
        }

        /// <summary>
        /// Both events are raised only from the command handlers above, with this item as the
        /// sender.
        /// </summary>
        public event RemoveWaveformEventHandler RemoveWaveformEvent;
        public event EditWaveformEventHandler EditWaveformEvent;
    }
}
