/*
 * Backs a sub-window where the user builds one waveform segment (linear, sine, square, triangle or
 * sawtooth) in voltage or current mode from text fields, and previews it on a shared chart view
 * model. Every input setter calls TryCreateLine, which checks the fields the selected shape needs
 * and, when all pass, builds an IWaveformFunction and hands its points to the chart. Separately,
 * Validation supplies per-field error text through the base class's validation delegate.
 * InitializeViewModel resets the form to line mode, reads the device's voltage and current limits
 * and only then selects voltage mode, so the limits are in place before anything is checked. The
 * IsSequencer/IsWaveformCreator pair picks the duration limits and decides whether frequency is
 * typed in or derived from duration. Add stores the built function in Function and closes, Cancel
 * clears Function and closes, and EditInitailize refills the form from an existing function.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using VirtualControlPanel.GUI.ViewModels.Base;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.Products.Interfaces;
using VirtualControlPanel.CrossPlatform.Models.Waveform;
using VirtualControlPanel.CrossPlatform.Enums;
using BootstrapCore = FenleVik.CoreHelpers.BootstrapCore;
using FenleVik.WindowsHelpers;
using VirtualControlPanel.UserMessages;
using System.Threading.Tasks;

namespace VirtualControlPanel.GUI.ViewModels.DC.Waveform
{
    /// <summary>
    /// Inputs are held as raw strings so partial or invalid text can stay in the fields; numbers
    /// are parsed again on every rebuild attempt.
    /// </summary>
    class CreateWaveSettingViewModel : SubWindowBaseViewModel
    {
        #region Constants
        /// <summary>
        /// Converts the duty-cycle percentage the user types into the fraction passed to
        /// SquareWaveformFunction, e.g. 25 becomes 0.25, and back again when editing.
        /// </summary>
        const int FullPercentagesScale = 100;
        /// <summary>
        /// In sequencer mode, durations of 100 to 12960000000 inclusive are allowed. In waveform
        /// creator mode the upper bound is ulong.MaxValue, so any value that parses as ulong and is
        /// at least 3 passes.
        /// </summary>
        const ulong MaxDurationSequencer = 12960000000;
        const ulong MinDurationWaveform = 3;
        const ulong MaxDurationWaveform = ulong.MaxValue;
        const ulong MinDurationSequencer = 100;
        #endregion Constants
        public CreateWaveSettingViewModel(CreateWaveChartViewModel createWaveChartViewModel)
        {
            ChartViewModel = createWaveChartViewModel;
        }

        #region Public Properties
        public IWaveformFunction Function { get; private set; }

        /// <summary>
        /// The sequencer and waveform-creator flags stay opposite because each setter writes the
        /// other's backing field directly, which also keeps the setters from calling each other.
        /// Sequencer mode collapses the frequency field because frequency is then derived from
        /// Duration (see GetFrequency). These setters only record the choice in
        /// FrequencyParamVisibility and raise no notification; FrequencyVisibility picks it up the
        /// next time a shape mode setter runs.
        /// </summary>
        bool isSequencer = false;
        public bool IsSequencer
        {
            get { return isSequencer; }
            set
            {
                isSequencer = value;
                isWaveformCreator = !value;
                if (isSequencer)
                {
                    FrequencyParamVisibility = Visibility.Collapsed;
                }
                else
                {
                    FrequencyParamVisibility = Visibility.Visible;
                }
            }
        }
        bool isWaveformCreator = false;
        /// <summary>
        /// Mirror of IsSequencer. Once either flag has been set, setting one to false turns the
        /// other on. Before that, both start false.
        /// </summary>
        public bool IsWaveformCreator
        {
            get { return isWaveformCreator; }
            set
            {
                isWaveformCreator = value;
                isSequencer = !value;
                if (isWaveformCreator)
                {
                   FrequencyParamVisibility = Visibility.Visible;
                }
                else
                {
                    FrequencyParamVisibility = Visibility.Collapsed;

                }
            }
        }
        public IEnumerable<Point>? LinePoints { get; internal set; }
        #endregion Public Properties
        /// <summary>
        /// Treats duration / 1000 as seconds and returns the reciprocal, e.g. 500 gives 0.5 and so
        /// 2. A zero duration returns NaN instead of the infinity that 1 / 0 would give.
        /// </summary>
        static double CalculateFrequency(ulong duration)
        {
            double seconds = duration / 1000d;
            if (seconds == 0)
            {
                return double.NaN;
            }
            return 1 / seconds;
        }
        #region Private Properties
        /// <summary>
        /// Gate read by GetFrequencyVisibilityState: while it is Collapsed, every shape keeps the
        /// frequency field collapsed whatever state it asks for.
        /// </summary>
        private Visibility FrequencyParamVisibility = Visibility.Visible;
         double maxValue;
        public CreateWaveChartViewModel ChartViewModel { get; private set; }
        double MaxVoltage = 0;
        double MaxCurrent = 0;
        double MaxEndOffset = 0;
        double minValue = 0;

        double MinVoltage = 0.0;
        double MinCurrent = 0.0;
        /// <summary>
        /// Upper limit for the active mode, either MaxVoltage or MaxCurrent. Setting it also moves
        /// the offset ceiling and re-runs every input setter through ValidatAllInput. That way the
        /// preview is rebuilt and change notifications are raised against the new limit straight
        /// away.
        /// </summary>
        double MaxValue
        {
            get => maxValue;
            set
            {
                maxValue = value;
                MaxEndOffset = maxValue;
                ValidatAllInput();
            }
        }
        /// <summary>
        /// Lower limit for amplitude, which also becomes the offset floor. MinValue and
        /// MinStartOffset both start at 0.
        /// </summary>
        double MinValue
        {
            get => minValue;
            set
            {
                minValue = value;
                MinStartOffset = minValue;
                ValidatAllInput();

            }
        }
        /// <summary>
        /// Frequency range is 0 to int.MaxValue, phase 0 to 360, and duty cycle 0 to 100 percent,
        /// all inclusive. The same bounds are used by Validation and by the Is...Valid checks
        /// behind TryCreateLine.
        /// </summary>
        int MaxFrequency = int.MaxValue;
        int MinFrequency = 0;

        double MinPhase = 0;
        double MaxPhase = 360;
        double MinDutyCycle = 0;
        double MaxDutyCycle = 100;
        double MinStartOffset = 0;
        #endregion Private Properties

        #region Public Properties for Binding

      
        bool currentMode = false;
        /// <summary>
        /// Selecting current mode switches the range to MaxCurrent, which re-checks all fields (see
        /// MaxValue), and tells the chart to show current against that rating. Clearing the flag
        /// only stores false; the other mode's setter is what moves the limits. GetMode treats any
        /// state where VoltageMode is false as Current.
        /// </summary>
        public bool CurrentMode
        {
            get => currentMode;
            set
            {
                currentMode = value;
                if (value)
                {
                    MaxValue = MaxCurrent;
                    ChartViewModel.IsCurrent = true;
                    ChartViewModel.Rated = MaxValue;
                }
                OnPropertyChanged();
            }
        }
        bool voltageMode = false;
        /// <summary>
        /// Counterpart of CurrentMode using MaxVoltage. GetMode tests VoltageMode first, so if both
        /// flags were true the waveform would be built in voltage mode.
        /// </summary>
        public bool VoltageMode
        {
            get => voltageMode;
            set
            {
                voltageMode = value;
                if (value)
                {
                    MaxValue = MaxVoltage;
                    ChartViewModel.IsVoltage = true;
                    ChartViewModel.Rated = MaxValue;
                }
                OnPropertyChanged();
            }
        }
        bool sineMode = false;
        /// <summary>
        /// Each shape setter, when turned on, adjusts which fields are shown, empties every input
        /// and clears the chart, so switching shapes always starts from a blank form. Emptying the
        /// inputs runs each input setter, but TryCreateLine fails on the empty Duration, so nothing
        /// is drawn before ClearChart. Turning a shape off only stores the flag and notifies.
        /// </summary>
        public bool SineMode
        {
            get => sineMode;
            set
            {
                sineMode = value;
                if (value)
                {
                        VisibleOnlySineParameters();
                    InitialInputs();
                    ClearChart();
                }
                OnPropertyChanged();
            }
        }
        bool lineMode = false;
        public bool LineMode
        {
            get => lineMode;
            set
            {
                lineMode = value;
                if (value)
                {
                        VisibleLineOnlyParameters();
                    InitialInputs();
                    ClearChart();
                }
                OnPropertyChanged();
            }
        }
        bool squareMode = false;
        public bool SquareMode
        {
            get => squareMode;
            set
            {
                squareMode = value;
                if (value)
                {
                        VisibleSquareOnlyParameters();
                    InitialInputs();
                    ClearChart();
                }
                OnPropertyChanged();
            }
        }
        bool triangleMode = false;
        public bool TriangleMode
        {
            get => triangleMode;
            set
            {
                triangleMode = value;
                if (value)
                {
                        VisibleTriangleOnlyParameters();
                    InitialInputs();
                    ClearChart();
                }
                OnPropertyChanged();
            }
        }
        bool sawtoothMode = false;
        public bool SawtoothMode
        {
            get => sawtoothMode;
            set
            {
                sawtoothMode = value;
                if (value)
                {
                        VisibleSawtoothOnlyParameters();
                    InitialInputs();
                    ClearChart();
                }
                OnPropertyChanged();
            }
        }
        string duration;
        /// <summary>
        /// Every input setter follows the same pattern: store the raw text, try to build the
        /// waveform from all current fields, and redraw the chart only when that succeeds. An
        /// invalid or incomplete entry therefore leaves the previous preview on screen rather than
        /// clearing it.
        /// </summary>
        public string Duration
        {
            get => duration;
            set
            {
                duration = value;
                IWaveformFunction? line = TryCreateLine();
                if (line != null)
                {
                    DrawWaveform(line);
                }
                OnPropertyChanged();
            }
        }
        string startOffset;
        public string StartOffset
        {
            get => startOffset;
            set
            {
                startOffset = value;
                IWaveformFunction? line = TryCreateLine();
                if (line != null)
                {
                    DrawWaveform(line);
                }
                OnPropertyChanged();
            }
        }
        string endOffset;
        public string EndOffset
        {
            get => endOffset;
            set
            {
                endOffset = value;
                IWaveformFunction? line = TryCreateLine();
                if (line != null)
                {
                    DrawWaveform(line);
                }
                OnPropertyChanged();
            }
        }
        string dutyCycle;
        public string DutyCycle
        {
            get => dutyCycle;
            set
            {
                dutyCycle = value;
                IWaveformFunction? line = TryCreateLine();
                if (line != null)
                {
                    DrawWaveform(line);
                }
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// In sequencer mode this field is collapsed and its text is not used to build the
        /// waveform; GetFrequency derives the frequency from Duration instead.
        /// </summary>
        string frequency;

        public string Frequency
        {
            get => frequency;
            set
            {
                frequency = value;
                IWaveformFunction? line = TryCreateLine();
                if (line != null)
                {
                    DrawWaveform(line);
                }
                OnPropertyChanged();
            }
        }
        string phase;
        public string Phase
        {
            get => phase;
            set
            {
                phase = value;
                IWaveformFunction? line = TryCreateLine();
                if (line != null)
                {
                    DrawWaveform(line);
                }
                OnPropertyChanged();
            }
        }
        string amplitude;

        public string Amplitude
        {
            get => amplitude;
            set
            {
                amplitude = value;
                IWaveformFunction? line = TryCreateLine();
                if (line != null)
                {
                    DrawWaveform(line);
                }
                OnPropertyChanged();
            }
        }

        Visibility dutyCycleVisibility;
        public Visibility DutyCycleVisibility
        {
            get => dutyCycleVisibility;
            set
            {
                dutyCycleVisibility = value;
                OnPropertyChanged();
            }
        }
        Visibility frequencyVisibility;
        public Visibility FrequencyVisibility
        {
            get => frequencyVisibility;
            set
            {
                frequencyVisibility = value;
                OnPropertyChanged();
            }
        }
        Visibility phaseVisibility;
        public Visibility PhaseVisibility
        {
            get => phaseVisibility;
            set
            {
                phaseVisibility = value;
                OnPropertyChanged();
            }
        }
        Visibility amplitudeVisibility;
        public Visibility AmplitudeVisibility
        {
            get => amplitudeVisibility;
            set
            {
                amplitudeVisibility = value;
                OnPropertyChanged();
            }
        }
        #endregion Public Properties for Binding

        #region Validation
        /// <summary>
        /// Returns the error text for one bound field, or null when the field is acceptable; it is
        /// registered with AddValidationDelegate at the end of InitializeViewModel. An empty field
        /// reports no error even though TryCreateLine rejects it, so a blank form shows no
        /// warnings. A valid field falls through the remaining blocks, none of which match its
        /// name, and ends at the final null.
        /// </summary>
        string Validation(string columnName)
        {
            if (columnName == nameof(Duration))
            {
                if (string.IsNullOrEmpty(Duration))
                {
                    return null;
                }
                if (IsSequencer)
                {
                    if (ulong.TryParse(Duration, out ulong value))
                    {
                        if (value < MinDurationSequencer || value > MaxDurationSequencer)
                        {
                            return UserWarnings.DurationRange + MinDurationSequencer.ToString() + " ~ " + MaxDurationSequencer.ToString();
                        }
                    }
                    else
                    {
                        // Text made only of digits that still fails ulong.TryParse is too large
                        // for ulong, e.g. a 21-digit number, so it gets the range message. Text
                        // with a sign, point or letter, such as -5 or 12.5, gets the
                        // natural-numbers message instead.
                        if (Duration.All(char.IsDigit))
                        {
                            return UserWarnings.DurationRange + MinDurationSequencer.ToString() + " ~ " + MaxDurationSequencer.ToString();
                        }
                        else
                        {
                            return UserWarnings.NaturalNumbersOnlyMessage;
                        }

                    }
                }
                else if (IsWaveformCreator)
                {
                    if (ulong.TryParse(Duration, out ulong durationValue))
                    {
                        if (durationValue < MinDurationWaveform)
                        {
                            return $"Duration values should be greater than {MinDurationWaveform}";
                        }
                    }
                    else
                    {
                        // Same overflow test as the sequencer branch; since the waveform-creator
                        // upper bound is ulong.MaxValue, only a value that cannot fit in ulong is
                        // too long here.
                        if (Duration.All(char.IsDigit))
                        {
                            return "Duration number is to long";
                        }
                        else
                        {
                           return UserWarnings.NaturalNumbersOnlyMessage;
                        }
                    }
                }
                else
                {
                    // With neither IsSequencer nor IsWaveformCreator set, any non-empty duration
                    // is rejected. This matches IsDurationValid, which also returns false in that
                    // case.
                    return UserWarnings.NaturalNumbersOnlyMessage;
                }

            }

            if (columnName == nameof(Amplitude))
            {
                if (string.IsNullOrEmpty(Amplitude))
                {
                    return null;
                }
                // Amplitude is checked here against the voltage or current limits directly rather
                // than against MaxValue. When neither mode flag is on, any number that parses is
                // accepted.
                if (double.TryParse(Amplitude, out double value))
                {
                    if (CurrentMode)
                    {
                        if (value < MinCurrent || value > MaxCurrent)
                        {
                            return UserWarnings.CurrentRange + MinCurrent.ToString() + " ~ " + MaxCurrent.ToString();
                        }
                    }
                    else if (VoltageMode)
                    {
                        if (value < MinVoltage || value > MaxVoltage)
                        {
                            return UserWarnings.VoltageRange + MinVoltage.ToString() + " ~ " + MaxVoltage.ToString();
                        }
                    }
                }
                else
                {
                    return UserWarnings.NumbersOnlyMessage;
                }

            }
            if (columnName == nameof(Frequency))
            {
                if (string.IsNullOrEmpty(Frequency))
                {
                    return null;
                }
                if (double.TryParse(Frequency, out double value))
                {
                    if (value < MinFrequency || value > MaxFrequency)
                    {
                        return UserWarnings.FrequencyRange + MinFrequency.ToString() + " ~ " + MaxFrequency.ToString();
                    }
                }
                else
                {
                    return UserWarnings.NumbersOnlyMessage;
                }
            }

            if (columnName == nameof(Phase))
            {
                if (string.IsNullOrEmpty(Phase))
                {
                    return null;
                }
                if (double.TryParse(Phase, out double value))
                {

                    if (value < MinPhase || value > MaxPhase)
                    {
                        return UserWarnings.PhaseRange + MinPhase.ToString() + " ~ " + MaxPhase.ToString();
                    }
                }
                else
                {
                    return UserWarnings.NumbersOnlyMessage;
                }
            }

            if (columnName == nameof(DutyCycle))
            {
                if (string.IsNullOrEmpty(DutyCycle))
                {
                    return null;
                }
                if (double.TryParse(DutyCycle, out double value))
                {
                    if (value < MinDutyCycle || value > MaxDutyCycle)
                    {
                        return UserWarnings.DutyCycleRange + MinDutyCycle.ToString() + " ~ " + MaxDutyCycle.ToString();
                    }

                }
                else
                {
                    return UserWarnings.NumbersOnlyMessage;
                }
            }

            if (columnName == nameof(StartOffset))
            {
                if (string.IsNullOrEmpty(StartOffset))
                {
                    return null;
                }
                if (double.TryParse(StartOffset, out double value))
                {
                    // Both offsets share the range MinStartOffset to MaxEndOffset, which follow
                    // MinValue and MaxValue, so each may be anywhere from 0 up to the active
                    // limit. Start is not required to be below end.
                    if (value < MinStartOffset || value > MaxEndOffset)
                    {
                        return UserWarnings.OffsetRange + MinStartOffset.ToString() + " ~ " + MaxEndOffset.ToString();
                    }
                }
                else
                {
                    return UserWarnings.NumbersOnlyMessage;
                }
            }

            if (columnName == nameof(EndOffset))
            {
                if (string.IsNullOrEmpty(EndOffset))
                {
                    return null;
                }
                if (double.TryParse(EndOffset, out double value))
                {
                    if (value < MinStartOffset || value > MaxEndOffset)
                    {
                        return UserWarnings.OffsetRange + MinStartOffset.ToString() + " ~ " + MaxEndOffset.ToString();
                    }
                }
                else
                {
                    return UserWarnings.NumbersOnlyMessage;
                }
            }

            return null;
        }
        #endregion Validation

        #region Command Methods
        ICommand cancelCommand;
        /// <summary>
        /// Commands are created on first read and cached, so every read returns the same instance.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (cancelCommand == null)
                {
                    cancelCommand = new RelayCommand(CancelExecute);
                }
                return cancelCommand;
            }
        }
        /// <summary>
        /// Resetting Function before closing lets the caller tell a cancelled window from a
        /// completed one.
        /// </summary>
        void CancelExecute(object a)
        {
            Function = default;
            Close();
        }

        ICommand addCommand;

        public ICommand AddCommand
        {
            get
            {
                if (addCommand == null)
                {
                    addCommand = new RelayCommand(AddExecute);
                }
                return addCommand;
            }
        }
        /// <summary>
        /// Add rebuilds the waveform from the current fields instead of reusing the preview. If any
        /// field is invalid, the window stays open and Function keeps its previous value.
        /// </summary>
        void AddExecute(object a)
        {
            IWaveformFunction? function = TryCreateLine();
            if(function != null)
            {
                Function = function;
                Close();
            }
        }
        #endregion Command Methods

        #region Private Methods

        /// <summary>
        /// Central builder behind every input setter and the Add command; it checks fields in a
        /// fixed order and returns null at the first failure. Duration and both offsets are checked
        /// for every shape. After the line branch come amplitude, frequency (only in waveform
        /// creator mode, since the sequencer derives it), phase, and duty cycle for square only.
        /// Shapes are tested Line, Sine, Triangle, Sawtooth, Square, and the first true flag
        /// decides. With no shape flag set it returns null.
        /// </summary>
        IWaveformFunction? TryCreateLine()
        {
            // The rating is pushed to ChartWaveformCreator before any check, so it follows
            // MaxValue even when no waveform can be built.
            ChartWaveformCreator.Rated = MaxValue;
            if (!IsDurationValid(Duration))
            {
                return null;
            }

            if (!IsStartOffsetValid(StartOffset))
            {
                return null;
            }

            if (!IsEndOffsetValid(EndOffset))
            {
                return null;
            }

            // A line needs only duration and offsets, so it returns before amplitude, frequency
            // and phase are examined.
            if (LineMode)
            {
                return TryCreateLinearWaveform();
            }
            if (!IsApmplitudeValid(Amplitude))
            {
                return null;
            }
            // Because of the && order, an invalid Frequency is ignored in sequencer mode, where
            // the builders use a frequency computed from Duration.
            if (!IsFrequencyValid(Frequency) && IsWaveformCreator)
            {
                return null;
            }

            if (!IsPhaseValid(Phase))
            {
                return null;
            }

            if (SineMode)
            {
                return TryCreateSinWaveform();
            }

            if (TriangleMode)
            {
                return TryCreateTriangleWaveform();
            }

            if (SawtoothMode)
            {
                return TryCreateSawtoothWaveform();
            }
            // Only square waves get this far, so duty cycle never blocks the other shapes.
            if (!IsDutyCycleValid(DutyCycle))
            {
                return null;
            }
            if (SquareMode)
            {
                return TryCreateSquareWaveform();
            }
            return null;
        }

        /// <summary>
        /// Parses every field again and builds the function, taking frequency from GetFrequency, so
        /// in sequencer mode it is computed from Duration. A null frequency string makes
        /// double.TryParse fail and the method return null. Any exception from the constructor is
        /// caught and also yields null, so setters never throw from here. Duty cycle is divided by
        /// FullPercentagesScale, e.g. 40 becomes 0.4.
        /// </summary>
        IWaveformFunction? TryCreateSquareWaveform()
        {
            try
            {
                string? freq = GetFrequency(Duration);
                if (double.TryParse(StartOffset, out double start) &&
                    double.TryParse(EndOffset, out double end) &&
                    double.TryParse(Amplitude, out double amplitude) &&
                    ulong.TryParse(Duration, out ulong duration) &&
                    double.TryParse(DutyCycle, out double dutyCycle) &&
                    double.TryParse(freq, out double frequency) &&
                    double.TryParse(Phase, out double phase))
                {
                    var squareWaveFormFunction = new SquareWaveformFunction(GetMode(),
                        start, end, amplitude, duration,
                        frequency, dutyCycle / FullPercentagesScale, phase, GetMaxValue());

                    return squareWaveFormFunction;
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Same parse-then-construct pattern as the square builder, without duty cycle; the
        /// sawtooth and triangle builders below differ only in the type they construct. The derived
        /// frequency is written with ToString and read back with double.TryParse, both using the
        /// current culture, so it round-trips.
        /// </summary>
        IWaveformFunction? TryCreateSinWaveform()
        {
            try
            {
                string? freq = GetFrequency(Duration);
                if (double.TryParse(StartOffset, out double start) &&
                  double.TryParse(EndOffset, out double end) &&
                  double.TryParse(Amplitude, out double amplitude) &&
                  ulong.TryParse(Duration, out ulong duration) &&
                  double.TryParse(Phase, out double phase) &&
                  double.TryParse(freq, out double frequency))
                {
                    var sineWaveformFunction = new SineWaveformFunction(GetMode(),
                        start, end, amplitude, duration, frequency, phase, GetMaxValue());
                    return sineWaveformFunction;
                }
            }
            catch
            {
            }
            return null;
        }
        IWaveformFunction? TryCreateSawtoothWaveform()
        {
            try
            {
                string? freq = GetFrequency(Duration);
                if (double.TryParse(StartOffset, out double start) &&
                   double.TryParse(EndOffset, out double end) &&
                   double.TryParse(Amplitude, out double amplitude) &&
                   ulong.TryParse(Duration, out ulong duration) &&
                   double.TryParse(Phase, out double phase) &&
                   double.TryParse(freq, out double frequency))
                {
                    var sawtoothWaveformFunction = new SawtoothWaveformFunction(GetMode(),
                    start, end, amplitude, duration, frequency, phase, GetMaxValue());
                    return sawtoothWaveformFunction;
                }
            }
            catch
            {
            }
            return null;

        }

        IWaveformFunction? TryCreateTriangleWaveform()
        {
            try
            {
                string? freq = GetFrequency(Duration);
                if (double.TryParse(StartOffset, out double start) &&
                  double.TryParse(EndOffset, out double end) &&
                  double.TryParse(Amplitude, out double amplitude) &&
                  ulong.TryParse(Duration, out ulong duration) &&
                  double.TryParse(Phase, out double phase) &&
                  double.TryParse(freq, out double frequency))
                {
                    var triangleWaveformFunction = new TriangleWaveformFunction(GetMode(),
                        start, end, amplitude, duration, frequency, phase, GetMaxValue());
                    return triangleWaveformFunction;
                }
            }
            catch
            {
            }
            return null;

        }
        /// <summary>
        /// Builds the linear function from start, end and duration only; amplitude, frequency and
        /// phase are not read. A parse failure or an exception from the constructor returns null.
        /// </summary>
        IWaveformFunction? TryCreateLinearWaveform()
        {
            try
            {
                if (double.TryParse(StartOffset, out double start) &&
                double.TryParse(EndOffset, out double end) &&
                ulong.TryParse(Duration, out ulong duration))
                {
                    var linearWaveformFunction = new LinearWaveformFunction(GetMode(),
                        start, end, duration, GetMaxValue());
                    return linearWaveformFunction;
                }
            }
            catch (Exception)
            {

            }
            return null;
        }
        #endregion Private Methods

        #region Private Methods for Validation
        /// <summary>
        /// Gives a yes/no answer for the duration rules that Validation reports as messages. With
        /// neither mode flag set it returns false, so nothing can be built. The parameter shadows
        /// the Duration property and is the value actually checked.
        /// </summary>
        bool IsDurationValid(string Duration)
        {
            if (IsSequencer)
            {
                if (ulong.TryParse(Duration, out ulong durationValue))
                {
                    if (durationValue <= MaxDurationSequencer && durationValue >= MinDurationSequencer) return true;
                }
            }
            else if (IsWaveformCreator)
            {
                if (ulong.TryParse(Duration, out ulong durationValue))
                {
                    if (durationValue <= MaxDurationWaveform && durationValue >= MinDurationWaveform) return true;
                }
            }
            return false;

        }

        /// <summary>
        /// Offsets are accepted from MinStartOffset to MaxEndOffset inclusive. Text that does not
        /// parse as double, including an empty string, fails.
        /// </summary>
        bool IsStartOffsetValid(string StartOffset)
        {
            if (double.TryParse(StartOffset, out double startValue))
            {
                if (startValue >= MinStartOffset && startValue <= MaxEndOffset) return true;
            }
            return false;
        }

        bool IsEndOffsetValid(string EndOffset)
        {
            if (double.TryParse(EndOffset, out double endValue))
            {
                if (endValue <= MaxEndOffset && endValue >= MinStartOffset) return true;
            }
            return false;
        }

        /// <summary>
        /// Uses MaxValue and MinValue, the limits of whichever mode was last selected, whereas
        /// Validation reads MaxVoltage or MaxCurrent according to the mode flags.
        /// </summary>
        bool IsApmplitudeValid(string Amplitude)
        {
            if (double.TryParse(Amplitude, out double amplitudeValue))
            {
                if (amplitudeValue <= MaxValue && amplitudeValue >= MinValue) return true;
            }
            return false;
        }

        bool IsFrequencyValid(string Frequency)
        {
            if (double.TryParse(Frequency, out double frequencyValue))
            {
                if (frequencyValue <= MaxFrequency && frequencyValue >= MinFrequency) return true;
            }
            return false;
        }

        bool IsPhaseValid(string Phase)
        {
            if (double.TryParse(Phase, out double phaseValue))
            {
                if (phaseValue <= MaxPhase && phaseValue >= MinPhase) return true;
            }
            return false;
        }

        bool IsDutyCycleValid(string DutyCycle)
        {
            if (double.TryParse(DutyCycle, out double dutyValue))
            {
                if (dutyValue <= MaxDutyCycle && dutyValue >= MinDutyCycle) return true;
            }
            return false;
        }
        #endregion Private Methods for Validation

        #region Private Methods for Help To Inner Logic

        /// <summary>
        /// Returns the requested state unless frequency has been collapsed by sequencer mode. For
        /// example, in sequencer mode Sine asks for Visible and gets Collapsed.
        /// </summary>
        Visibility GetFrequencyVisibilityState(Visibility requestedVisibility)
        {
            return FrequencyParamVisibility == Visibility.Collapsed ? Visibility.Collapsed : requestedVisibility;
        }
        void VisibleSquareOnlyParameters()
        {
            DutyCycleVisibility = Visibility.Visible;
            FrequencyVisibility = GetFrequencyVisibilityState(Visibility.Visible);
            PhaseVisibility = Visibility.Visible;
            AmplitudeVisibility = Visibility.Visible;
        }

        void VisibleOnlySineParameters()
        {
            DutyCycleVisibility = Visibility.Collapsed;
            FrequencyVisibility = GetFrequencyVisibilityState(Visibility.Visible);
            PhaseVisibility = Visibility.Visible;
            AmplitudeVisibility = Visibility.Visible;
        }

        void VisibleTriangleOnlyParameters()
        {
            DutyCycleVisibility = Visibility.Collapsed;
            FrequencyVisibility = GetFrequencyVisibilityState(Visibility.Visible); 
            PhaseVisibility = Visibility.Visible;
            AmplitudeVisibility = Visibility.Visible;
        }

        void VisibleSawtoothOnlyParameters()
        {
            DutyCycleVisibility = Visibility.Collapsed;
            FrequencyVisibility = GetFrequencyVisibilityState(Visibility.Visible); 
            PhaseVisibility = Visibility.Visible;
            AmplitudeVisibility = Visibility.Visible;
        }

        /// <summary>
        /// Line mode removes every shape parameter. Amplitude uses Hidden rather than Collapsed, so
        /// its row keeps its layout space while the others give theirs up.
        /// </summary>
        void VisibleLineOnlyParameters()
        {
            DutyCycleVisibility = Visibility.Collapsed;
            FrequencyVisibility = GetFrequencyVisibilityState(Visibility.Collapsed);
            PhaseVisibility = Visibility.Collapsed;
            AmplitudeVisibility = Visibility.Hidden;
        }

        /// <summary>
        /// Assigns each input to itself so its setter runs again. This rebuilds the waveform
        /// against the new limits and raises a change notification for every field. Called from the
        /// MaxValue and MinValue setters.
        /// </summary>
        void ValidatAllInput()
        {
            string? safeValue = Duration;
            Duration = safeValue;
            safeValue = StartOffset;
            StartOffset = safeValue;
            safeValue = EndOffset;
            EndOffset = safeValue;
            safeValue = DutyCycle;
            DutyCycle = safeValue;
            safeValue = Frequency;
            Frequency = safeValue;
            safeValue = Phase;
            Phase = safeValue;
            safeValue = Amplitude;
            Amplitude = safeValue;
        }

        /// <summary>
        /// Turning on line mode already runs that mode's setter, which empties the inputs and
        /// clears the chart; the following InitialInputs leaves the fields empty again.
        /// </summary>
        void InitialClass()
        {
            LineMode = true;
            Function = default;
            InitialInputs();
        }

        /// <summary>
        /// Each assignment goes through its setter, so every field raises a change notification. No
        /// waveform is drawn because the empty duration fails the first check in TryCreateLine.
        /// </summary>
        void InitialInputs()
        {
            Duration = string.Empty;
            StartOffset = string.Empty;
            EndOffset = string.Empty;
            DutyCycle = string.Empty;
            Frequency = string.Empty;
            Phase = string.Empty;
            Amplitude = string.Empty;
        }

        void Close()
        {
            CloseWindow();
        }
        void ClearChart()
        {
            ChartViewModel.ClearChart();
        }

        /// <summary>
        /// Pushes a built function to the chart: the voltage and current flags follow the
        /// function's own mode, and the rating follows MaxValue. A function whose Points is null or
        /// empty initializes the chart with an empty list, so old points are replaced. Callers in
        /// this class pass only functions they have checked for null.
        /// </summary>
        void DrawWaveform(IWaveformFunction? wavefornFunction)
        {
            ChartViewModel.IsVoltage = wavefornFunction.Mode == EWaveformMode.Voltage;
            ChartViewModel.IsCurrent = wavefornFunction.Mode == EWaveformMode.Current;
            ChartViewModel.Rated = MaxValue;
            if (wavefornFunction.Points != null && wavefornFunction.Points.Count() > 0)
            {
                ChartViewModel.Initialize(wavefornFunction.Points);
            }
            else
            {
                ChartViewModel.Initialize(new List<WaveformPoint>());
            }
        }

        /// <summary>
        /// Voltage only when VoltageMode is true; any other state, including no mode selected,
        /// counts as Current.
        /// </summary>
        EWaveformMode GetMode()
        {
            if (VoltageMode)
            {
                return EWaveformMode.Voltage;
            }
            return EWaveformMode.Current;
        }
        /// <summary>
        /// Picks the limit that matches GetMode, e.g. voltage mode with a device maximum of 30
        /// gives 30. The result is passed to every waveform constructor.
        /// </summary>
        double GetMaxValue()
        {
            if (GetMode() == EWaveformMode.Voltage)
            {
                return MaxVoltage;
            }
            else if (GetMode() == EWaveformMode.Current)
            {
                return MaxCurrent;
            }
            return double.NaN;
        }

        /// <summary>
        /// Produces the frequency text the builders parse. In sequencer mode it is computed from
        /// Duration, e.g. 250 gives 1 / 0.25 = 4. In waveform creator mode it is the Frequency
        /// field as typed. It returns null when Duration does not parse as ulong, when it is zero
        /// in sequencer mode, or when neither mode flag is set.
        /// </summary>
        string? GetFrequency(string duration)
        {
            if (ulong.TryParse(duration, out ulong durationResult))
            {
                if (IsSequencer)
                {
                    if (durationResult != 0)
                    {
                        var frequency = CalculateFrequency(durationResult);
                        if (!double.IsNaN(frequency))
                        {
                            return frequency.ToString();
                        }
                    }
                }
                else if (IsWaveformCreator)
                {
                    return Frequency;
                }
            }
            return default;
        }
        #endregion Private Methods for Help To Inner Logic

        /// <summary>
        /// Refills the form from an existing function so it can be edited. The shape flag is set
        /// first because its setter empties all inputs; setting it later would wipe the loaded
        /// values. Each following assignment retries the build, so the preview appears once the
        /// last required field is in. Frequency is copied even in sequencer mode, where the
        /// builders ignore it. A null or unrecognised function leaves the form unchanged.
        /// </summary>
        public void EditInitailize(IWaveformFunction? wavefornFunction)
        {
            if (wavefornFunction is SineWaveformFunction sine)
            {
                SineMode = true;
                Amplitude = sine.Amplitude.ToString();
                EndOffset = sine.End.ToString();
                StartOffset = sine.Start.ToString();
                Frequency = sine.Frequency.ToString();
                Duration = sine.Duration.ToString();
                Phase = sine.Phase.ToString();
            }
            else if (wavefornFunction is SawtoothWaveformFunction sawtooth)
            {
                SawtoothMode = true;
                Amplitude = sawtooth.Amplitude.ToString();
                EndOffset = sawtooth.End.ToString();
                StartOffset = sawtooth.Start.ToString();
                Frequency = sawtooth.Frequency.ToString();
                Duration = sawtooth.Duration.ToString();
                Phase = sawtooth.Phase.ToString();
            }
            else if (wavefornFunction is TriangleWaveformFunction triangle)
            {
                TriangleMode = true;
                Amplitude = triangle.Amplitude.ToString();
                EndOffset = triangle.End.ToString();
                StartOffset = triangle.Start.ToString();
                Frequency = triangle.Frequency.ToString();
                Duration = triangle.Duration.ToString();
                Phase = triangle.Phase.ToString();
            }
            else if (wavefornFunction is SquareWaveformFunction square)
            {
                SquareMode = true;
                Amplitude = square.Amplitude.ToString();
                EndOffset = square.End.ToString();
                StartOffset = square.Start.ToString();
                Frequency = square.Frequency.ToString();
                // Duty cycle is stored on the function as the fraction the constructor received,
                // so it is scaled back to a percentage for the field.
                DutyCycle = (square.DutyCycle * FullPercentagesScale).ToString();
                Duration = square.Duration.ToString();
                Phase = square.Phase.ToString();
            }
            else if (wavefornFunction is LinearWaveformFunction linear)
            {
                LineMode = true;
                EndOffset = linear.End.ToString();
                StartOffset = linear.Start.ToString();
                Duration = linear.Duration.ToString();
            }
        }
        /// <summary>
        /// Order matters here. InitialClass resets the form first, then the device limits are read,
        /// and only then is voltage mode selected, so its setter copies the real MaxVoltage into
        /// MaxValue instead of 0. The validation delegate is added last.
        /// </summary>
        public override async Task InitializeViewModel()
        {
            await base.InitializeViewModel();
            InitialClass();
            var deviceManager = BootstrapCore.ContainerManager.Resolve<IDeviceAccess>();
            // The device product is cast to IDCSeries and its limits are read as strings. A limit
            // that fails to parse leaves MaxVoltage or MaxCurrent at 0, which puts every non-zero
            // amplitude out of range for that mode.
            IDCSeries dcSeries = deviceManager.Product as IDCSeries;
            if (double.TryParse(dcSeries.GetMaxVoltage(), out double outMaxVoltage))
            {
                MaxVoltage = outMaxVoltage;
            }
            if (double.TryParse(dcSeries.GetMaxCurrent(), out double outMaxCurrent))
            {
                MaxCurrent = outMaxCurrent;
            }
            VoltageMode = true;
            AddValidationDelegate(Validation);
        }
    }
}
