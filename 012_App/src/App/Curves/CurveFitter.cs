/*
 * Simulates a programmable DC supply. It holds programmed voltage and current plus protection
 * limits, and on each timer tick moves the measured voltage and current toward the programmed
 * values. It keeps a set of status registers: the questionable and operation registers each keep a
 * condition copy and a latched copy, and each register is summarised into a bit of the status
 * byte. The constructor first reads the product ratings from the model string and then applies the
 * defaults, because the defaults are built from those ratings. Numbered cells save and recall
 * either configuration settings or sequencer data. A sequence runner, once started, pushes each
 * step value into the programmed voltage or current through its event handlers. The timer callback
 * and the step handler both write the measured values, and they share syncLock so that their
 * writes never interleave.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Localization;
using VirtualControlPanel.Communications.Simulator.Models;
using VirtualControlPanel.Communications.Simulator.Models.DC;
using VirtualControlPanel.Communications.Simulator.Sequencer;
using VirtualControlPanel.Products;
using VirtualControlPanel.Products.Enums;
using VirtualControlPanel.Products.Interfaces;

namespace App.Curves
{
    /// <summary>
    /// Simulated programmable DC power supply device.
    /// </summary>
    /// <seealso cref="ErrorAwareModel" />
    internal partial class CurveFitter : ErrorAwareModel
    {
        #region Constants

        private const string NewLineText = "\r\n";
        private const string SingleText = "SINGLE";
        private const string GenText = "GEN";
        private const string ScpiText = "SCPI";
        private const string NoOptionText = "0,No Option Installed";

        // strings
        private const string CcText = "CC";
        private const string CvText = "CV";
        private const string CpText = "CP";
        private const string OnText = "ON";

        private const string ZeroText = "0";
        private const string OneText = "1";
        private const string TwoText = "2";
        private const string ThreeText = "3";
        private const string FourText = "4";
        private const string FiveText = "5";
        private const string OffText = "OFF";
        private const string MaxText = "MAX";
        private const string MinText = "MIN";
        private const string InfText = "INF";
        private const string InfinityText = "INFinity";
        private const string SequencerOnError = "334 Sequencer is ON;address {0}";
        private const string InternalResistanceOnError = "335 Internal Resistance is ON;address {0}";
        private const string ConstantPowerOnError = "336 Constant Power Mode is ON;address {0}";
        private const string AnalogModeOnError = "337 Analog Mode is ON;address {0}";
        private const string SlewModeOnError = "338 Slew Mode is ON;address {0}";
        private const string GeneralError = "-302 General Error;address {0}";
        private const string MissingParameterError = "-109 Missing Parameter;address {0}";
        private const string ParameterError = "-220 Parameter Error;address {0}";
        private const string DataOutOfRangeError = "-222 Data Out Of Range;address {0}";
        private const string DataLoadEmptyError = "-286 Data Load Empty;address {0}";
        private const string UnexpectedParameterCountError = "-115 Unexpected number of parameters;address {0}";
        private const string ProgramRunningError = "-284 Program Currently Running;address {0}";
        private const string LanSpecificError = "-201 LAN Specific Command;address {0}";
        private const string NoErrorText = "0,\"No error\"";
        private const string TwentyText = "20";

        private const string DefaultRevisionText = "1999.0";

        private const int ThreePrecision = 3;
        private const int FourPrecision = 4;
        private const int MaxRegisterBit = 31;
        private const int ZeroIndex = 0;
        private const double ToleranceRatio = 0.05; // Exactly 5%

        private const double UpperVoltageMargin = 1.05; // 105%
        /// <summary>
        /// UpperSquaredMargin is UpperVoltageMargin squared (1.05 × 1.05). It and
        /// LowerVoltageMargin scale RatedVoltage in the fallback branch of LoadProductRatings,
        /// which runs when the rated voltage has no entry in the tables below.
        /// </summary>
        private const double UpperSquaredMargin = 1.1025; // 110.25%
        private const double LowerVoltageMargin = 0.95; // 95%
        private const int RoundDigits = 4;

        private const string ZeroStepChoice = "0";
        private const string OneStepChoice = "1";
        private const string TwoStepChoice = "2";
        private const string NoneStepChoice = "NONE";
        private const string ListStepChoice = "LIST";
        private const string WaveStepChoice = "WAVE";
        private const string ZeroTriggerChoice = "0";
        private const string OneTriggerChoice = "1";
        private const string TwoTriggerChoice = "2";
        private const string NoneTriggerChoice = "NONE";
        private const string ListTriggerChoice = "LIST";
        private const string WaveTriggerChoice = "WAVE";
        private const string ZeroTransientChoice = "0";
        private const string OneTransientChoice = "1";
        private const string TwoTransientChoice = "2";
        private const string DigitalSourceText = "DIG";
        private const string VoltageSourceText = "VOL";
        private const string ResistanceSourceText = "RES";
        private const string ZeroSourceChoice = "0";
        private const string OneSourceChoice = "1";
        private const string TwoSourceChoice = "2";
        private const string DigitalListText = "DIG";
        private const string VoltageListText = "VOL";
        private const string ResistanceListText = "RES";
        private const double DefaultStepTime = 0.1;
        private const double DefaultTemperature = 25.5;
        private const string FirstTriggerText = "FRST";
        private const string TriggerText = "TRIG";
        private const int OneCount = 1;
        private const int MaxCounter = 9999;
        private const int MaxInt = 2147483647;
        private const string SafeText = "SAFE";
        private const string AutoText = "AUTO";
        private const string OnceText = "ONCE";
        private const string AutoRangeText = "AUTO";
        private const double MinTimeStep = 0.001;
        private const double MaxTimeSpan = 129600d;
        private const double MinRateStep = 0.001;
        private const double MaxRateSpan = 129600d;
        private const int PercentScale = 100;
        private const double DefaultLimit = 25.5;
        private const double DefaultRate = 0.1;
        private const int TenCount = 10;
        private const int ZeroOffset = 0;
        private const string FiveText2 = "5";
        private const string TenText = "10";
        private const double UnitGain = 1d;
        private const double MinGainStep = 0.001;
        private const string DigitText = "DIGIT";
        private const string TextFormat = "TEXT";
        private const string Baud9600 = "9600";
        private const string Baud19200 = "19200";
        private const string Baud38400 = "38400";
        private const string Baud57600 = "57600";
        private const string Baud115200 = "115200";
        private const string LanText = "LAN";
        private const string Rs232Text = "RS232";
        private const string Rs485Text = "RS485";
        private const string UsbText = "USB";
        private const string OptText = "OPT";
        private const string OptionText = "OPTion";
        private const string LocalText = "LOC";
        private const string RemoteText = "REM";
        private const string LocalLockoutText = "LLO";
        private const string LocalText2 = "LOC";
        private const string RemoteText2 = "REM";
        private const string VoltText = "VOLT";
        private const string CurrText = "CURR";
        private const string BusText = "BUS";
        private const string ExtText = "EXT";
        private const string NormalText = "NORM";
        private const string ReverseText = "REV";
        private const double MaxPowerLimit = 10000d;
        private const double ZeroDouble = 0d;
        private const int SecondsPerHour = 3600;
        private const int OneStep = 1;
        private const int TwoStep = 2;
        private const int ZeroStep = 0;
        private const int TwoStep2 = 2;
        private const int ThreeStep = 3;
        private const int FourStep = 4;
        private const int FiveStep = 5;
        private const int SevenStep = 7;
        private const int ZeroBit = 0;
        private const int OneBit = 1;
        private const int TwoBit = 2;
        private const int ThreeBit = 3;
        private const int FourBit = 4;
        private const int FiveBit = 5;
        private const int SixBit = 6;
        private const int SevenBit = 7;
        private const int EightBit = 8;
        private const int NineBit = 9;
        private const int TenBit = 10;
        private const int ElevenBit = 11;
        private const int TwelveBit = 12;
        private const int ThirteenBit = 13;
        private const int FourteenBit = 14;
        private const int FifteenBit = 15;
        private const int OneIndex = 1;
        private const int TwoIndex = 2;
        private const int ThreeIndex = 3;
        private const int FourIndex = 4;
        private const int FiveIndex = 5;
        private const int SixIndex = 6;
        private const int SevenIndex = 7;
        private const int EightIndex = 8;
        private const int NineIndex = 9;
        private const int TenIndex = 10;
        private const int ElevenIndex = 11;
        private const int TwelveIndex = 12;
        private const int ThirteenIndex = 13;
        private const int FourteenIndex = 14;
        private const int FifteenIndex = 15;
        private const int ZeroCode = 0;
        private const int TwoCode = 2;
        private const int ThreeCode = 3;
        private const int FourCode = 4;
        private const int FiveCode = 5;
        private const int SixCode = 6;
        private const int SevenCode = 7;

        #endregion Constants

        #region Private fields

        /// <summary>
        /// StandardEventStatus is summarised into status byte bit 5 only through EventEnableMask,
        /// as SetStandardEventStatus shows. ResetDefaults sets the mask to zero, so bit 5 stays
        /// clear until the mask is written.
        /// </summary>
        private uint EventEnableMask;
        private uint StandardEventStatus;
        private uint ServiceRequestEnableMask;
        private bool outputEnabled;
        private bool OutputFlag;
        private bool FanFlag;
        private bool HeaterFlag;
        /// <summary>
        /// DeviceAddress is compared with ActiveState by IsActive and by BuildProcessResult.
        /// LoadProductRatings makes the two equal, so a new instance starts out answering.
        /// </summary>
        private uint DeviceAddress;
        private bool triggerArmed;
        private bool EnableFlag;
        private double minFloor;
        private double MaxVoltage;
        private double RatedVoltage;
        private double actualCurrent;
        private double currentFallRate;
        private double currentRiseRate;
        private double balanceValue;
        private double levelValue;
        private double RatedCurrent;
        private double MaxCurrent;
        private double baseLevel;
        private string DefaultLabel;
        private bool AutoMode;
        private bool stepEnabled;
        private bool LockFlag;
        private bool AlarmFlag;
        private string Mode;
        private bool alarmActive;
        private bool TimerFlag;
        private bool autoStart;
        private double MaxPower;
        private double minLimit;
        private double RatedPower;
        private double currentValue;
        private bool powerStateOn;
        private string FoldbackMode;
        private double FoldbackDelay;
        private string primaryMode;
        private string currentMode;
        private bool enabledState;
        private string fallbackMode;
        private string currentTriggerMode;
        private double OvpLimit;
        private double TableVoltageLimit;
        private double minOvp;
        private double MaxOvp;
        private double TableVoltageStep;
        private double UvpLimit;
        private bool uvpEnabled;
        private double UvpDelay;
        private double actualVoltage;
        private double ProgrammingVoltage;
        private double PresetLevel;
        private int Counter;
        private string StepMode;
        /// <summary>
        /// ValuePoints and TimePoints are null after a reset. LoadSequencerCell fills TimePoints
        /// with a fresh copy and fills ValuePoints through StoreValuePoints. SaveSequencerCell
        /// hands these same list references to the cell.
        /// </summary>
        private IList<double> ValuePoints;
        private IList<double> TimePoints;
        private SequenceRunnerBase activeSequenceRunner;
        /// <summary>
        /// The status byte collects summaries from the other registers: bit 3 from frameSize, bit 5
        /// from the enabled event status and bit 7 from historyDepth. The overrides set bits 0, 2
        /// and 4 directly, and SetStatusByte adds bit 6 to any nonzero value.
        /// </summary>
        private uint statusByte;
        /// <summary>
        /// pulseCount is the questionable condition register and historyDepth its latched copy,
        /// both written by UpdateQuestionableRegister. operationEventRegister and frameSize form
        /// the same kind of pair for UpdateOperationRegister.
        /// </summary>
        private uint pulseCount;
        private uint bufferSize;
        private uint historyDepth;
        private uint operationEventRegister;
        private uint fifoDepth;
        private uint frameSize;
        private bool InvertedFlag;
        private bool autoRange;
        private bool holdEnabled;
        private string displayMode;
        private double InternalResistance;
        private bool InternalResistanceState;
        private bool alarmEnabled;
        private double sequenceSpeed;
        private string directionSetting;
        private string lastError;
        private string filterMode;
        private string ioMode;
        private double brightness;
        private string StartupState;
        private int Priority;
        private bool soundEnabled;
        /// <summary>
        /// Both dictionaries are created once, in LoadProductRatings. Neither reset method clears
        /// them, so saved cells survive ResetDefaults and ResetSequencerDefaults.
        /// </summary>
        private Dictionary<int, SequencerCell> SequencerCells;
        private Dictionary<int, GenesysPlusConfiguration> Configurations;
        private string SavedText;
        private string descriptionText;
        private string serialNumber;
        private string firmwareVersion;
        private DateTime lastCommandTime;
        private DateTime lastResponseTime;
        private string languageName;
        private string interfaceName;
        /// <summary>
        /// The constructor sets ControlCode from the interface. For EInterface.Simulator, and for
        /// any enum value the switch does not list, it stays null.
        /// </summary>
        public string ControlCode;
        public string ModelName;
        private readonly EInterface Interface;

        /// <summary>
        /// Each reset copies these four limits into the live rate fields. OnTimerElapsed multiplies
        /// a rate by 100 per tick, so with these defaults a single tick covers any normal voltage
        /// or current difference.
        /// </summary>
        private readonly double VoltageRiseRateLimit = 999.99;
        private readonly double VoltageRiseRateStep = 0.0001;
        private readonly double VoltageFallRateLimit = 999.99;
        private readonly double VoltageFallRateStep = 0.0001;
        private readonly double CurrentRiseRateLimit = 999.99;
        private readonly double CurrentRiseRateStep = 0.0001;
        private readonly double CurrentFallRateLimit = 999.99;
        private readonly double CurrentFallRateStep = 0.0001;

        /// <summary>
        /// The address this instance answers to. ResetDefaults restores it to 6 but does not touch
        /// DeviceAddress, so if DeviceAddress was changed, the instance stays inactive after a
        /// reset.
        /// </summary>
        private uint ActiveState = 6u;

        /// <summary>
        /// The key is the rated voltage truncated to a whole number, and the value becomes
        /// TableVoltageLimit. For example, a 60 V rating gives 57.14. A rating missing from the
        /// table makes LoadProductRatings use its fallback.
        /// </summary>
        private Dictionary<int, double> CurrentLimitTable = new Dictionary<int, double>()
        {
            { 10, 9.52 },
            { 20, 19.04 },
            { 30, 28.57 },
            { 40, 38.09 },
            { 60, 57.14 },
            { 80, 76.19 },
            { 100, 95.23 },
            { 150, 142.8 },
            { 300, 285.7 },
            { 600, 571.4 },
            { 1200, 1142d }
        };

        /// <summary>
        /// Looked up with the same truncated rated-voltage key as CurrentLimitTable, and the value
        /// becomes TableVoltageStep. For example, a 10 V rating gives 0.5, and every rating from 60
        /// up gives 5.
        /// </summary>
        private Dictionary<int, double> VoltageStepTable = new Dictionary<int, double>()
        {
            { 10, 0.5 },
            { 20, 1d },
            { 30, 2d },
            { 40, 2d },
            { 60, 5d },
            { 80, 5d },
            { 100, 5d },
            { 150, 5d },
            { 300, 5d },
            { 600, 5d },
            { 1200, 5d }
        };

        /// <summary>
        /// Held by OnTimerElapsed and OnSequenceStepped, the two paths that write actualVoltage and
        /// actualCurrent. Each tick or step therefore finishes before the other starts.
        /// </summary>
        protected readonly object syncLock = new object();

        #endregion Private fields

        #region Constructor

        /// <summary>Initializes a new instance of the <see cref="CurveFitter"/> class.</summary>
        /// <param name="model">The model.</param>
        /// <param name="interface">The interface.</param>
        public CurveFitter(string model, EInterface @interface)
        {
            // The interface is stored before anything else and selects the ControlCode string.
            // USB, GPIB and LAN each get their own string, and RS, Modbus and EtherCAT share one.
            Interface = @interface;
            switch (@interface)
            {
                case EInterface.USB:
                    ControlCode = StringTable.StringSlot7();
                    break;
                case EInterface.GPIB:
                    ControlCode = StringTable.StringSlot8();
                    break;
                case EInterface.LAN:
                    ControlCode = StringTable.StringSlot9();
                    break;
                case EInterface.RS:
                    ControlCode = StringTable.StringSlot10();
                    break;
                case EInterface.Modbus:
                    ControlCode = StringTable.StringSlot10();
                    break;
                case EInterface.EtherCAT:
                    ControlCode = StringTable.StringSlot10();
                    break;
                case EInterface.Simulator:
                    break;
            }
            // SavedText must be set before LoadProductRatings, which resolves the product from it.
            // LoadProductRatings must run before ResetDefaults, which builds defaults from
            // MaxCurrent, RatedVoltage and RatedCurrent and resolves ModelName from SavedText.
            SavedText = model;
            LoadProductRatings();
            ResetDefaults();
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>Gets the no error.</summary>
        /// <value>The no error.</value>
        public override string NoError => StringTable.StringSlot6();

        #endregion Public Methods

        #region Private Methods

        /// <summary>Gets the standard event status register.</summary>
        /// <returns>The standard event status register.</returns>
        private uint GetStandardEventStatus()
        {
            return StandardEventStatus;
        }

        /// <summary>Sets the standard event status register.</summary>
        /// <param name="value">The new register value.</param>
        private void SetStandardEventStatus(uint value)
        {
            StandardEventStatus = value;
            // Bit 5 of the status byte follows whether any event status bit is also set in
            // EventEnableMask. It must be recomputed on every status change, or the summary bit
            // goes stale.
            if ((value & EventEnableMask) != 0)
            {
                SetStatusByte(AddRegisterBit(GetStatusByte(), 5));
            }
            else
            {
                SetStatusByte(RemoveRegisterBit(GetStatusByte(), 5));
            }
        }

        /// <summary>Gets the output enabled state.</summary>
        /// <returns>True if output is enabled, else false.</returns>
        private bool GetOutputEnabled()
        {
            return outputEnabled;
        }

        /// <summary>Sets the output enabled state.</summary>
        /// <param name="enabled">if set to <c>true</c> [enabled].</param>
        private void SetOutputEnabled(bool enabled)
        {
            // The flag is stored first. Every change then goes through SetStandardEventStatus, so
            // status byte bit 5 is recomputed on each output change as well.
            outputEnabled = enabled;

            if (enabled == false)
            {
                // The event status bit 0 is inverted relative to the output: it is set while the
                // output is off and cleared while the output is on.
                SetStandardEventStatus(AddRegisterBit(GetStandardEventStatus(), 0));
            }
            else
            {
                SetStandardEventStatus(RemoveRegisterBit(GetStandardEventStatus(), 0));
            }
        }

        /// <summary>Gets the trigger armed state.</summary>
        /// <returns>True if the trigger is armed, else false.</returns>
        private bool GetTriggerArmed()
        {
            return triggerArmed;
        }

        /// <summary>Sets the trigger armed state.</summary>
        /// <param name="armed">if set to <c>true</c> [armed].</param>
        private void SetTriggerArmed(bool armed)
        {
            // Unlike the neighbouring setters, this one updates no register. Only
            // OnSequenceStopped and the resets read or clear the flag here.
            triggerArmed = armed;
        }

        /// <summary>Gets the current output.</summary>
        /// <returns>Current output.</returns>
        private double GetOutput()
        {
            // Computed from the measured values, not the programmed ones. For example, 12 V
            // measured at 2 A gives 24, and with AutoMode off the timer forces both factors to
            // zero, giving 0.
            return actualVoltage * actualCurrent;
        }

        private double GetActualOutputVoltage()
        {
            return actualVoltage;
        }

        private double GetActualCurrent()
        {
            return actualCurrent;
        }

        /// <summary>Gets the step enabled status.</summary>
        /// <returns>True if step is enabled, otherwise False.</returns>
        private bool GetStepEnabled()
        {
            return stepEnabled;
        }

        /// <summary>Sets the step enabled status.</summary>
        /// <param name="status">if set to <c>true</c>, [status].</param>
        private void SetStepEnabled(bool status)
        {
            // The flag is mirrored into questionable bit 9, which can also change status byte bit
            // 7 through UpdateQuestionableRegister.
            stepEnabled = status;
            if (status)
            {
                UpdateQuestionableRegister(true, 9);
            }
            else
            {
                UpdateQuestionableRegister(false, 9);
            }
        }

        /// <summary>Gets the alarm active status.</summary>
        /// <returns>True if alarm is active, otherwise False.</returns>
        private bool GetAlarmActive()
        {
            return alarmActive;
        }

        /// <summary>Sets the alarm active status.</summary>
        /// <param name="status">if set to <c>true</c>, [status].</param>
        private void SetAlarmActive(bool status)
        {
            // Mirrored into questionable bit 10, with the same status byte bit 7 recomputation.
            alarmActive = status;
            if (status)
            {
                UpdateQuestionableRegister(true, 10);
            }
            else
            {
                UpdateQuestionableRegister(false, 10);
            }
        }

        /// <summary>Gets the auto start status.</summary>
        /// <returns>True if auto start is on, otherwise False.</returns>
        private bool GetAutoStart()
        {
            return autoStart;
        }

        /// <summary>Sets the auto start status.</summary>
        /// <param name="status">if set to <c>true</c>, [status].</param>
        private void SetAutoStart(bool status)
        {
            // Mirrored into questionable bit 4. LoadConfiguration calls this setter rather than
            // writing autoStart directly, so a recalled cell updates the register too.
            autoStart = status;
            if (status)
            {
                UpdateQuestionableRegister(true, 4);
            }
            else
            {
                UpdateQuestionableRegister(false, 4);
            }
        }

        /// <summary>Gets the power state.</summary>
        /// <returns>True if power state is on, otherwise False.</returns>
        private bool GetPowerState()
        {
            return powerStateOn;
        }

        /// <summary>Sets the power state.</summary>
        /// <param name="status">if set to <c>true</c>, [status].</param>
        private void SetPowerState(bool status)
        {
            // Mirrored into questionable bit 14. The flag also selects the power branch in
            // OnTimerElapsed.
            powerStateOn = status;
            if (status)
            {
                UpdateQuestionableRegister(true, 14);
            }
            else
            {
                UpdateQuestionableRegister(false, 14);
            }
        }

        /// <summary>Gets the UVP enabled status.</summary>
        /// <returns>True if UVP is enabled, otherwise False.</returns>
        private bool GetUvpEnabled()
        {
            return uvpEnabled;
        }

        /// <summary>Sets the UVP enabled status.</summary>
        /// <param name="status">if set to <c>true</c>, [status].</param>
        private void SetUvpEnabled(bool status)
        {
            // Mirrored into questionable bit 8.
            uvpEnabled = status;
            if (status)
            {
                UpdateQuestionableRegister(true, 8);
            }
            else
            {
                UpdateQuestionableRegister(false, 8);
            }
        }

        /// <summary>Gets the status byte.</summary>
        /// <returns>Status byte</returns>
        private uint GetStatusByte()
        {
            return statusByte;
        }

        /// <summary>
        /// Sets the status byte.
        /// </summary>
        /// <param name="register">The register value to be set.</param>
        private void SetStatusByte(uint register)
        {
            // A zero value is stored as is. Any other value gets bit 6 added on top, so every
            // caller that adds or removes a bit through this setter also refreshes bit 6.
            statusByte = register;
            if (statusByte != 0)
                statusByte = AddRegisterBit(statusByte, 6);
        }

        /// <summary>Gets the sound enabled status.</summary>
        /// <returns>True if sound is enabled, otherwise False.</returns>
        private bool GetSoundEnabled()
        {
            return soundEnabled;
        }

        /// <summary>Sets the sound enabled status.</summary>
        /// <param name="status">if set to <c>true</c>, [status].</param>
        private void SetSoundEnabled(bool status)
        {
            // Mirrored into questionable bit 3. OnSequenceIdle turns this on when a running
            // sequence goes idle.
            soundEnabled = status;
            if (status)
            {
                UpdateQuestionableRegister(true, 3);
            }
            else
            {
                UpdateQuestionableRegister(false, 3);
            }
        }

        private string GetModeText(bool OutputMode)
        {
            // InvertedFlag selects which pair of strings is returned, and OutputMode picks one
            // string from the pair. Both resets set InvertedFlag to true, so the first pair is the
            // one in use until the flag is changed.
            if (InvertedFlag)
            {
                if (OutputMode)
                    return StringTable.StringSlot11();
                else
                    return StringTable.StringSlot12();
            }
            else
            {
                if (OutputMode)
                    return StringTable.StringSlot13();
                else
                    return StringTable.StringSlot14();
            }
        }

        private ProcessResult BuildProcessResult(string text = null, string error = null)
        {
            // Results are produced only while DeviceAddress equals ActiveState, the same test as
            // IsActive. Any other address gets a result with null text and null error whatever the
            // arguments were.
            if (DeviceAddress == ActiveState)
            {
                // The second check already covers empty text, so the first one is redundant but
                // harmless. A null or blank error is passed through unformatted.
                if (!string.IsNullOrEmpty(error) && !string.IsNullOrWhiteSpace(error))
                    error = base.FormatMessage(error, ActiveState);

                return new ProcessResult(text, error);
            }
            return new ProcessResult(null, null);
        }

        /// <summary>Sets or clears bit 4 of the status byte.</summary>
        /// <param name="available">Whether answers are queued.</param>
        public override void SetMessageAvailable(bool available)
        {
            // Goes through SetStatusByte, so setting bit 4 on a zero byte also sets bit 6.
            if (available)
                SetStatusByte(AddRegisterBit(GetStatusByte(), 4));
            else
                SetStatusByte(RemoveRegisterBit(GetStatusByte(), 4));
        }

        #region Protected methods

        /// <summary>Adds a zero offset to the specified value.</summary>
        /// <param name="value">The value.</param>
        /// <returns>The value.</returns>
        private double AddZeroOffset(double value)
        {
            // Adding 0.0 returns the same number, except that a negative zero comes back as
            // positive zero.
            return value + 0.0;
        }

        /// <summary>Convert value array to string with separator.</summary>
        /// <param name="values">The value array or list.</param>
        /// <returns>The resulting string.</returns>
        private string JoinValues(IEnumerable<double> values)
        {
            // Each double is turned into text with its default ToString formatting and joined with
            // the separator string from the string table.
            return string.Join(StringTable.StringSlot15(), values);
        }

        /// <summary>Moves a value by a step without passing the end value.</summary>
        /// <param name="val">The initial value.</param>
        /// <param name="endVal">The final value.</param>
        /// <param name="step">The step; positive when rising, negative when falling.</param>
        /// <returns>
        /// Updated value after adding the step, limited to the end value.
        /// </returns>
        private double ClampStep(double val, double endVal, double step)
        {
            // Adds the step and stops at endVal if the sum would go past it. For example, val 10,
            // endVal 12 and step 5 give 12 rather than 15. val 10, endVal 8 and step -5 give 8
            // rather than 5.
            double tempVal = val + step;
            // A step of exactly zero takes the falling branch. In that case a value below endVal
            // jumps straight to endVal, and a value above it stays where it is.
            if (step > 0)
            {
                if (tempVal > endVal)
                    tempVal = endVal;
            }
            else
            {
                if (tempVal < endVal)
                    tempVal = endVal;
            }

            return tempVal;
        }

        /// <summary>
        /// Returns false and changes nothing when no cell exists for stepIndex. On success it
        /// restores the same fields that SaveConfiguration stores.
        /// </summary>
        private bool LoadConfiguration(int stepIndex)
        {
            if (Configurations.ContainsKey(stepIndex))
            {
                var item = Configurations[stepIndex];

                // Auto start, UVP enable and power state go through their setters so that
                // questionable bits 4, 8 and 14 follow the recalled values. The remaining fields
                // are assigned directly.
                SetAutoStart(item.AutoStart);
                // Voltage
                ProgrammingVoltage = item.ProgrammingVoltage;
                // Current
                PresetLevel = item.ProgrammingCurrent;
                // OVP
                OvpLimit = item.OVP;
                // UVL
                UvpLimit = item.UVL;

                SetUvpEnabled(item.UVP);
                // UVP Delay
                UvpDelay = item.UVPDelay;
                // Foldback
                FoldbackMode = item.FoldbackMode;
                FoldbackDelay = item.FoldbackDelay;
                // Power
                currentValue = item.Power;
                SetPowerState(item.PowerState);
                // Source resistance
                InternalResistance = item.InternalResistance;
                
                InternalResistanceState = item.InternalResistanceState;
                
                LockFlag = item.Relay1;
                AlarmFlag = item.Relay2;
                // Recalling a cell always leaves AutoMode off, so on the next tick OnTimerElapsed
                // drives both measured values to zero.
                AutoMode = false;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>Save the configuration cell.</summary>
        /// <param name="cellId">The cell identifier.</param>
        private void SaveConfiguration(int cellId)
        {
            // Saving also turns AutoMode off, just as loading does.
            AutoMode = false;
            GenesysPlusConfiguration item = new GenesysPlusConfiguration(cellId)
            {
                AutoStart = GetAutoStart(),
                ProgrammingVoltage = ProgrammingVoltage,
                ProgrammingCurrent = PresetLevel,
                OVP = OvpLimit,
                UVL = UvpLimit,
                UVP = GetUvpEnabled(),
                UVPDelay = UvpDelay,
                FoldbackMode = FoldbackMode,
                FoldbackDelay = FoldbackDelay,
                Power = currentValue,
                PowerState = GetPowerState(),
                InternalResistance = InternalResistance,
                InternalResistanceState = InternalResistanceState,
                Relay1 = LockFlag,
                Relay2 = AlarmFlag
            };

            // The indexer replaces any cell already stored under the same id, so saving twice to
            // one id keeps only the last settings.
            Configurations[cellId] = item;
        }

        /// <summary>Stores the sequencer settings in a cell.</summary>
        /// <param name="cellId">The cell identifier.</param>
        private void SaveSequencerCell(int cellId)
        {
            // Builds a new cell from the current counter, continuous flag, trigger delay and the
            // two point lists. The cell replaces any earlier cell with the same id.
            SequencerCell Event = new SequencerCell(cellId)
            {
                Counter = Counter,
                Continuous = EnableFlag,
                TriggerDelay = Priority,
                TimePoints = TimePoints,
                ValuePoints = ValuePoints
            };

            // StepMode is copied only when it equals one of two string-table values. For any other
            // value the cell keeps its own default StepMode.
            if (StepMode == StringTable.StringSlot16() || StepMode == StringTable.StringSlot17())
            {
                Event.StepMode = StepMode;
            }


            /* Voltage / Location Specific */
            if ((primaryMode == StringTable.StringSlot18()) || (primaryMode == StringTable.StringSlot11()))
            {
                // primaryMode is tested before currentMode. So when both modes are active, the
                // cell records only the voltage flags. When neither matches, the cell gets no mode
                // flags at all.
                Event.ListMode = true;
                Event.VoltageMode = true;
            }
            else if ((primaryMode == StringTable.StringSlot19()) || (primaryMode == StringTable.StringSlot20()))
            {
                Event.WaveMode = true;
                Event.VoltageMode = true;
            }
            else if ((currentMode == StringTable.StringSlot18()) || (currentMode == StringTable.StringSlot11()))
            {
                Event.ListMode = true;
                Event.CurrentMode = true;
            }
            else if ((currentMode == StringTable.StringSlot19()) || (currentMode == StringTable.StringSlot20()))
            {
                Event.WaveMode = true;
                Event.CurrentMode = true;
            }

            // Either branch leaves exactly one cell under cellId. The ContainsKey test only
            // chooses between replacing and adding.
            if (SequencerCells.ContainsKey(cellId))
            {
                SequencerCells[cellId] = Event;
            }
            else
            {
                SequencerCells.Add(cellId, Event);
            }
        }

        /// <summary>Recall step data from list.</summary>
        /// <param name="stepIndex">Index of the step.</param>
        /// <returns>True if the cell was found.</returns>
        private bool LoadSequencerCell(int stepIndex)
        {
            // Returns false and changes nothing for an unknown id. Otherwise it restores the
            // counter, flags, trigger delay, time points, modes and value points from the cell.
            if (SequencerCells.ContainsKey(stepIndex))
            {
                var item = SequencerCells[stepIndex];

                // An empty or null step mode in the cell keeps the current StepMode, so this field
                // is only ever overwritten with a real value.
                if (!string.IsNullOrEmpty(item.StepMode))
                    StepMode = item.StepMode;

                Counter = item.Counter;
                EnableFlag = item.Continuous;
                Priority = item.TriggerDelay;
                // ToList makes a separate copy, so later edits to TimePoints do not change the
                // stored cell.
                TimePoints = item.TimePoints != null
                    ? item.TimePoints.ToList() : null;
                var voltageMode = item.VoltageMode;
                var currentMode = item.CurrentMode;
                var waveMode = item.WaveMode;
                var listMode = item.ListMode;

                // Both modes are first set to the same idle value. Then at most one of them is set
                // from the cell flags, with voltage tested before current. A cell that has no
                // flags leaves both modes idle.
                primaryMode = StringTable.StringSlot12();
                this.currentMode = StringTable.StringSlot12();
                if (voltageMode && waveMode)
                {
                    primaryMode = StringTable.StringSlot20();
                }
                else if (voltageMode && listMode)
                {
                    primaryMode = StringTable.StringSlot11();
                }
                else if (currentMode && waveMode)
                {
                    this.currentMode = StringTable.StringSlot20();
                }
                else if (currentMode && listMode)
                {
                    this.currentMode = StringTable.StringSlot11();
                }

                // A null list in the cell clears ValuePoints. A non-null list is handed to
                // StoreValuePoints, which also rewrites the mode string.
                if (item.ValuePoints != null)
                    StoreValuePoints(item.ValuePoints, currentMode, voltageMode, waveMode, listMode);
                else
                    ValuePoints = null;

                return true;
            }
            else
            {
                return false;
            }
        }

        private void StoreValuePoints(IEnumerable<double> values, bool currentMode, bool voltageMode, bool waveMode, bool listMode)
        {
            // An empty sequence returns without touching ValuePoints or the modes. The same
            // happens when no matching pair of flags is set. In both cases the previous
            // ValuePoints stay in place.
            if (values.Count() == 0)
                return;

            // Current is tested before voltage here, the reverse of LoadSequencerCell's order. A
            // cell carrying both flags therefore gets its modes from LoadSequencerCell, while its
            // value points are stored under current.
            if (currentMode)
            {
                if (waveMode)
                {
                    this.currentMode = StringTable.StringSlot20();
                    ValuePoints = values.ToList();
                    return;
                }
                else if (listMode)
                {
                    this.currentMode = StringTable.StringSlot11();
                    ValuePoints = values.ToList();
                    return;
                }

            }
            else if (voltageMode)
            {
                if (waveMode)
                {
                    primaryMode = StringTable.StringSlot20();
                    ValuePoints = values.ToList();
                    return;
                }
                else if (listMode)
                {
                    primaryMode = StringTable.StringSlot11();
                    ValuePoints = values.ToList();
                    return;
                }
            }
        }

        /// <summary>Called when timer lapsed.</summary>
        /// <param name="state">The state.</param>
        protected override void OnTimerElapsed(object state)
        {
            // The rate fields are multiplied by this factor to get the change per tick. For
            // example, a rise rate of 0.01 gives a step of 1, so the measured voltage goes 0, 1, 2
            // … up to a programmed 12 in twelve ticks.
            var tmr = 100;
            // Lock this process to avoid overflow results.
            lock (syncLock)
            {
                // Only the first matching branch runs: voltage slewing for one display mode,
                // current slewing for another, then power state, then internal resistance, then
                // plain tracking.
                if (AutoMode)
                {
                    if (displayMode == StringTable.StringSlot21())
                    {
                        // The fall step uses the absolute value of balanceValue, negated, so a
                        // fall rate stored with either sign moves the voltage downward.
                        if (actualVoltage < ProgrammingVoltage)
                            actualVoltage = ClampStep(actualVoltage, ProgrammingVoltage, tmr * levelValue);
                        else if (actualVoltage > ProgrammingVoltage)
                            actualVoltage = ClampStep(actualVoltage, ProgrammingVoltage, -tmr * BaseModel.Absolute(balanceValue));
                        // While the voltage is slewing, the current is taken straight from
                        // PresetLevel, and the slewing branch below does the mirror image for
                        // voltage.
                        actualCurrent = PresetLevel;
                    }
                    else if (displayMode == StringTable.StringSlot22())
                    {
                        if (actualCurrent < PresetLevel)
                            actualCurrent = ClampStep(actualCurrent, PresetLevel, tmr * currentRiseRate);
                        else if (actualCurrent > PresetLevel)
                            actualCurrent = ClampStep(actualCurrent, PresetLevel, -tmr * BaseModel.Absolute(currentFallRate));
                        actualVoltage = ProgrammingVoltage;
                    }
                    else if (GetPowerState())
                    {
                        // In the power branch, the voltage is the power setting divided by the
                        // preset current. For example, 600 / 50 gives 12. With a PresetLevel of
                        // zero the division yields infinity or NaN rather than throwing.
                        actualCurrent = PresetLevel;
                        if (DefaultLabel == StringTable.StringSlot23())
                            actualVoltage = currentValue / PresetLevel;
                    }
                    else if (IsInternalResistanceOn())
                    {
                        // The voltage drops by the resistance times the current. For example, 12 −
                        // 0.001 × 10 gives 11.99.
                        actualCurrent = PresetLevel;
                        if (DefaultLabel == StringTable.StringSlot23())
                            actualVoltage = ProgrammingVoltage - InternalResistance * GetActualCurrent();
                    }
                    else
                    {
                        // When IsSecondaryMode is true, neither value is updated on this tick, so
                        // both keep whatever the sequence step handler last wrote.
                        if (!IsSecondaryMode())
                        {
                            actualVoltage = ProgrammingVoltage;
                            actualCurrent = PresetLevel;
                        }
                    }
                }
                else
                {
                    // With AutoMode off, both measured values are forced to zero on every tick,
                    // whatever was programmed.
                    actualVoltage = 0;
                    actualCurrent = 0;
                }
            }
        }

        private IList<double> ParseValuePoints(string values, double minimum, double maximum)
        {
            try
            {
                // Splits on commas and converts the tokens one at a time. A number is added as
                // parsed. Two keywords, matched without regard to case, stand for minimum and
                // maximum. Any other token makes the whole result null. For example, "1,2.5,X"
                // returns null rather than a partial list.
                string[] vals = values.Split(',');
                List<double> result = new List<double>();
                foreach (var v in vals)
                {
                    double parsed;
                    // TryParse is called without a format provider, so the current culture decides
                    // the decimal separator.
                    if (double.TryParse(v, out parsed))
                    {
                        result.Add(parsed);
                    }
                    else if (v.ToUpper() == StringTable.StringSlot24())
                    {
                        result.Add(minimum);
                    }
                    else if (v.ToUpper() == StringTable.StringSlot25())
                    {
                        result.Add(maximum);
                    }
                    else
                    {
                        return null;
                    }
                }

                return result.ToList();
            }
            catch
            {
                // A null input throws on Split and ends up here, so the caller gets null in that
                // case too.
                return null;
            }
        }

        private IList<double> ParseValues(string values)
        {
            try
            {
                // All or nothing: double.Parse throws on the first bad token, and the catch turns
                // that into null. Unlike ParseValuePoints, no keywords are accepted.
                return values.Split(',').Select(x => double.Parse(x)).ToList();
            }
            catch
            {
                return null;
            }
        }

        #endregion Protected methods

        /// <summary>Loads the ratings of the product.</summary>
        private void LoadProductRatings()
        {
            // Only an IDCSeries product sets the ratings. For any other result the voltage,
            // current, power and OVP fields keep their default of zero.
            switch (ProductResolver.ResolveSeriesProduct(SavedText))
            {
                case IDCSeries sps:
                {
                    // The maximum values are parsed with the current culture and the rated values
                    // with the invariant culture. A value that does not parse throws out of the
                    // constructor.
                    MaxVoltage = double.Parse(sps.GetMaxVoltage());
                    RatedVoltage = double.Parse(sps.GetRatedVoltage(), System.Globalization.CultureInfo.InvariantCulture);
                    minFloor = 0.0;
                    MaxCurrent = double.Parse(sps.GetMaxCurrent());
                    RatedCurrent = double.Parse(sps.GetRatedCurrent(), System.Globalization.CultureInfo.InvariantCulture);
                    baseLevel = 0.0;
                    MaxPower = double.Parse(sps.GetMaxPower());
                    RatedPower = double.Parse(sps.GetRatedPower(), System.Globalization.CultureInfo.InvariantCulture);
                    minLimit = 0.0;
                    MaxOvp = double.Parse(sps.GetMaxOVP());
                
                try
                {
                    // The cast truncates the rated voltage, so 60.5 looks up key 60. A missing key
                    // throws KeyNotFoundException, and the catch below handles it.
                    TableVoltageStep = VoltageStepTable[(int)RatedVoltage];
                    TableVoltageLimit = CurrentLimitTable[(int)RatedVoltage];
                }
                catch
                {
                    // For a rating with no table entry, for example 48, the step becomes
                    // Round(1.1025 × 48, 4) = 52.92 and the limit becomes Round(0.95 × 48, 4) =
                    // 45.6.
                    TableVoltageStep = Round(UpperSquaredMargin * RatedVoltage, 4);
                    TableVoltageLimit = Round(LowerVoltageMargin * RatedVoltage, 4);
                }

                    minOvp = 0.0;

                    break;
                }
            }
            descriptionText = StringTable.StringSlot26();
            firmwareVersion = StringTable.StringSlot27();
            lastCommandTime = System.DateTime.Now;
            lastResponseTime = System.DateTime.Now;

            languageName = Enum.GetName(typeof(ELanguage), ELanguage.SCPI);
            DefaultLabel = StringTable.StringSlot23();
            // Making DeviceAddress equal to ActiveState at construction means IsActive is true and
            // BuildProcessResult returns real results from the start.
            DeviceAddress = ActiveState;

            ShouldRespond = true;
            // Default configs
            SequencerCells = new Dictionary<int, SequencerCell>();
            // These are the only places where the cell stores are created. ResetDefaults, which
            // runs right after this, leaves them alone.
            Configurations = new Dictionary<int, GenesysPlusConfiguration>();
        }

        /// <summary>Restores the default settings.</summary>
        private void ResetDefaults()
        {
            // Restores the full power-on state. The register setters are called in a fixed order,
            // and that order decides which summary bits survive.
            SetAutoStart(false);
            AutoMode = false;
            ProgrammingVoltage = 0.0;
            // A full reset programs the maximum current, while ResetSequencerDefaults programs
            // zero.
            PresetLevel = MaxCurrent;
            OvpLimit = TopValue();
            UvpLimit = 0.0;
            SetUvpEnabled(false);
            UvpDelay = 1.0;
            FoldbackMode = StringTable.StringSlot14();
            FoldbackDelay = 1.0;
            SetPowerState(false);
            currentValue = RatedVoltage * RatedCurrent;
            displayMode = StringTable.StringSlot14();
            levelValue = VoltageRiseRateLimit;
            balanceValue = VoltageFallRateLimit;
            currentRiseRate = CurrentRiseRateLimit;
            currentFallRate = CurrentFallRateLimit;
            InternalResistance = 0.001;
            InternalResistanceState = false;
            currentTriggerMode = StringTable.StringSlot12();
            fallbackMode = StringTable.StringSlot12();
            enabledState = false;
            filterMode = StringTable.StringSlot29();
            LockFlag = false;
            AlarmFlag = false;
            lastError = StringTable.StringSlot30();
            directionSetting = StringTable.StringSlot30();
            SetStepEnabled(false);
            SetAlarmActive(false);
            TimerFlag = false;
            brightness = 0.01;
            autoRange = true;
            // ActiveState is restored here, but DeviceAddress is kept, so IsActive after a reset
            // depends on whatever address was set before.
            ActiveState = 6u;
            ioMode = StringTable.StringSlot31();
            languageName = StringTable.StringSlot32();
            ModelName = ProductResolver.ResolveModel(SavedText);
            interfaceName = StringTable.StringSlot33();
            serialNumber = StringTable.StringSlot34();
            fifoDepth = 0;
            operationEventRegister = 0;
            bufferSize = 0;
            pulseCount = 0;
            // These two set calls write questionable bits 2 and 7 into pulseCount, and they also
            // touch historyDepth. historyDepth is then zeroed a few lines below, so only the
            // condition copy in pulseCount keeps these bits.
            UpdateQuestionableRegister(true, 2);
            UpdateQuestionableRegister(true, 7);
            EventEnableMask = 0;
            ServiceRequestEnableMask = 0;
            historyDepth = 0;
            frameSize = 0;
            // The event status register and status byte are cleared last among the registers, after
            // the questionable setters have already set status byte bit 7. As a result the status
            // byte ends at zero even though questionable bits remain set.
            SetStandardEventStatus(0);
            SetStatusByte(0);
            alarmEnabled = false;
            sequenceSpeed = 1.0;
            InvertedFlag = true;
            primaryMode = StringTable.StringSlot12();
            currentMode = StringTable.StringSlot12();
            ValuePoints = null;
            TimePoints = null;
            activeSequenceRunner = null;
            StepMode = StringTable.StringSlot16();
            Counter = 1;
            SetTriggerArmed(false);
            StartupState = StringTable.StringSlot35();
            EnableFlag = false;
            // The output-off setter adds event status bit 0 after the event register was cleared
            // above. So the event register is not zero once the reset finishes.
            SetOutputEnabled(false);
            holdEnabled = true;
            base.SetErrorState(false);
            SetSoundEnabled(false);
            OutputFlag = false;
            FanFlag = false;
            HeaterFlag = false;
            Mode = StringTable.StringSlot14();
        }

        /// <summary>Restores the default settings used by the sequencer.</summary>
        private void ResetSequencerDefaults()
        {
            // A shorter reset used around sequences. It does not touch the sequencer lists, step
            // mode, trigger, modes, pulseCount, fifoDepth or the enable masks.
            SetAutoStart(false);
            AutoMode = false;
            ProgrammingVoltage = 0.0;
            // The current is programmed to zero rather than MaxCurrent, so an untouched current
            // does not jump to full scale.
            PresetLevel = 0.0;
            OvpLimit = TopValue();
            UvpLimit = 0.0;
            SetUvpEnabled(false);
            UvpDelay = 1.0;
            FoldbackMode = StringTable.StringSlot14();
            FoldbackDelay = 1.0;
            SetPowerState(false);
            currentValue = RatedVoltage * RatedCurrent;
            displayMode = StringTable.StringSlot14();
            levelValue = VoltageRiseRateLimit;
            balanceValue = VoltageFallRateLimit;
            currentRiseRate = CurrentRiseRateLimit;
            currentFallRate = CurrentFallRateLimit;
            InternalResistance = 0.001;
            InternalResistanceState = false;
            LockFlag = false;
            AlarmFlag = false;
            lastError = StringTable.StringSlot28();
            historyDepth = 0;
            frameSize = 0;
            SetStandardEventStatus(0);
            SetStatusByte(0);
            InvertedFlag = true;
        }

        private void ClearBaseRegisters()
        {
            // Forwards to the base class. None of the registers kept in this class are changed
            // here.
            base.RaiseClearErrors();
        }

        private void ClearStandardEventStatus()
        {
            SetStandardEventStatus(0);
        }

        private void ClearStatusByte()
        {
            SetStatusByte(0);
        }

        /// <summary>
        /// Zeroes the questionable pair without calling SetStatusByte, so status byte bit 7 keeps
        /// its last value until UpdateQuestionableRegister runs again.
        /// </summary>
        private void ClearQuestionableRegisterA()
        {
            historyDepth = 0;
            pulseCount = 0;
        }

        /// <summary>
        /// Zeroes the operation pair in the same way. Status byte bit 3 and questionable bit 2 are
        /// recomputed only by the next UpdateOperationRegister call.
        /// </summary>
        private void ClearQuestionableRegisterB()
        {
            frameSize = 0;
            operationEventRegister = 0;
        }

        /// <summary>Stops and releases the running sequence.</summary>
        private void DisposeSequence()
        {
            // Stops the runner and drops the reference, so a later StopSequence or
            // OnSequenceStopped call sees no runner.
            if (activeSequenceRunner != null)
            {
                activeSequenceRunner.Stop();
                activeSequenceRunner = null;
            }
        }

        /// <summary>Completes and advances the running sequence.</summary>
        private void StopSequence()
        {
            // Unlike DisposeSequence, this keeps the runner. It completes the runner only if it
            // has not already completed, and then asks it to advance.
            if (activeSequenceRunner != null)
            {
                if (!activeSequenceRunner.IsCompleted())
                    activeSequenceRunner.Complete();
                activeSequenceRunner.TryAdvance();
            }
        }

        /// <summary>Creates the sequence runner and subscribes to its events.</summary>
        /// <param name="data">The sequence data.</param>
        /// <param name="interpolate">if set to <c>true</c>, values are interpolated.</param>
        /// <param name="indexed">if set to <c>true</c>, values are stepped by index.</param>
        private void StartSequence(SequenceData data, bool interpolate, bool indexed)
        {
            // interpolate wins when both flags are true. The interpolating runner reads its
            // starting point from GetProgrammedValue. With both flags false, an exception is
            // thrown and activeSequenceRunner keeps its previous value.
            if (interpolate)
                activeSequenceRunner = new InterpolatingSequencer(data, new MeasureProvider(GetProgrammedValue));
            else if (indexed)
                activeSequenceRunner = new IndexSequencer(data);
            else
                throw new Exception(StringTable.StringSlot36());

            // All four handlers are attached before the runner is used. Each one reports back into
            // the registers or the programmed values of this instance.
            activeSequenceRunner.AddCompletedHandler(new ErrorOccurredHandler(OnSequenceCompleted));
            activeSequenceRunner.AddIdleHandler(new ProgressHandler(OnSequenceIdle));
            activeSequenceRunner.AddStoppedHandler(new DataReceivedHandler(OnSequenceStopped));
            activeSequenceRunner.AddSteppedHandler(new StateChangedHandler(OnSequenceStepped));
        }

        private void OnSequenceIdle(object sender, IdleEventArgs e)
        {
            // Reaching idle sets the sound flag, which in turn sets questionable bit 3.
            SetSoundEnabled(true);
        }

        private void UpdateOperationRegister(bool set, int bit)
        {
            // operationEventRegister takes or drops the bit directly. frameSize goes through the
            // three-argument AddRegisterBit with fifoDepth when a bit is set, but drops it
            // directly when it is cleared.
            if (set)
            {
                operationEventRegister = AddRegisterBit(operationEventRegister, bit);
                frameSize = AddRegisterBit(frameSize, fifoDepth, bit);
            }
            else
            {
                operationEventRegister = RemoveRegisterBit(operationEventRegister, bit);
                frameSize = RemoveRegisterBit(frameSize, bit);
            }

            // Status byte bit 3 summarises the latched operation events. Questionable bit 2 is set
            // exactly when no operation event bit is latched.
            if (frameSize != 0)
                SetStatusByte(AddRegisterBit(GetStatusByte(), 3));
            else
                SetStatusByte(RemoveRegisterBit(GetStatusByte(), 3));

            if (frameSize != 0)
                UpdateQuestionableRegister(false, 2);
            else
                UpdateQuestionableRegister(true, 2);
        }

        private void UpdateQuestionableRegister(bool set, int bit)
        {
            if (set)
            {
                // pulseCount takes the bit unconditionally, while the latched copy in historyDepth
                // is added with bufferSize as the third argument. Clearing removes the bit from
                // both.
                pulseCount = AddRegisterBit(pulseCount, bit);
                // The latched questionable copy depends on bufferSize as an enable value.
                // Status byte bit 7 summarises it below.
                historyDepth = AddRegisterBit(historyDepth, bufferSize, bit);
            }
            else
            {
                pulseCount = RemoveRegisterBit(pulseCount, bit);
                historyDepth = RemoveRegisterBit(historyDepth, bit);
            }

            if (historyDepth != 0)
                SetStatusByte(AddRegisterBit(GetStatusByte(), 7));
            else
                SetStatusByte(RemoveRegisterBit(GetStatusByte(), 7));
        }

        private void OnSequenceCompleted(object sender, CompletedEventArgs e)
        {
            // Completion sets questionable bit 6, and OnSequenceStopped clears it again when the
            // sequence is not continuous.
            UpdateQuestionableRegister(true, 6);
        }

        private void OnSequenceStepped(object sender, StepEventArgs e)
        {
            lock (syncLock)
            {
                // The step value goes to voltage when a voltage sequence mode is active, otherwise
                // to current, and is dropped when neither mode is active. Whichever value is set,
                // its programmed and measured copies are written together, so the reading changes
                // at once. For example, a step of 65 with a maximum of 60 sets both voltage fields
                // to 60.
                double value = e.GetValue();
                if (primaryMode != StringTable.StringSlot12() && primaryMode != StringTable.StringSlot37())
                {
                    // The greater-than test clamps to MaxProgrammableVoltage and the less-than test
                    // to MinProgrammableVoltage.
                    if (value > MaxProgrammableVoltage())
                        value = MaxProgrammableVoltage();
                    else if (value < MinProgrammableVoltage())
                        value = MinProgrammableVoltage();
                    ProgrammingVoltage = value;
                    actualVoltage = ProgrammingVoltage;
                }
                else if (currentMode != StringTable.StringSlot12() && currentMode != StringTable.StringSlot37())
                {
                    if (value > MaxProgrammableCurrent())
                        value = MaxProgrammableCurrent();
                    else if (value < MinProgrammableCurrent())
                        value = MinProgrammableCurrent();
                    PresetLevel = value;
                    actualCurrent = PresetLevel;
                }
            }
        }

        private void OnSequenceStopped(object sender, StoppedEventArgs e)
        {
            // In continuous mode the runner is restarted only if the trigger is still armed.
            // Otherwise it is kept, as it was, for a later start.
            if (EnableFlag)
            {
                if (GetTriggerArmed())
                    activeSequenceRunner.Restart();
            }
            else
            {
                // A non-continuous stop disarms the trigger, drops the runner and clears
                // questionable bit 6, which undoes what OnSequenceCompleted set.
                SetTriggerArmed(false);
                activeSequenceRunner = null;
                UpdateQuestionableRegister(false, 6);
            }
        }

        private double GetProgrammedValue()
        {
            // Uses the same voltage-before-current test as OnSequenceStepped. When neither mode is
            // active, the result is NaN rather than a number.
            if (primaryMode != StringTable.StringSlot12() && primaryMode != StringTable.StringSlot37())
                return ProgrammingVoltage;
            else if (currentMode != StringTable.StringSlot12() && currentMode != StringTable.StringSlot37())
                return PresetLevel;
            else
                return double.NaN;
        }

        /// <summary>Pads the shorter list with its last value until both lists have the same length.</summary>
        private IList<double> PadShorter(IList<double> shorter, IList<double> longer)
        {
            // Pads the shorter list in place and returns that same instance, so the caller's list
            // grows. For example, [1, 2] against four items becomes [1, 2, 2, 2].
            if (shorter.Count < longer.Count)
            {
                // A shorter list must hold at least one item. If it is empty while the other list
                // is not, reading index −1 throws ArgumentOutOfRangeException.
                double last = shorter[shorter.Count - 1];
                while (shorter.Count != longer.Count)
                    shorter.Add(last);
            }
            return shorter;
        }

        /// <summary>Pads the target list with the fill value up to the length of the reference list.</summary>
        private IList<double> PadLonger(IList<double> reference, IList<double> target, double fill)
        {
            // Pads target in place with fill, so target [0.1] against a three-item reference
            // becomes [0.1, 0.1, 0.1]. A target that is already as long or longer is returned
            // unchanged.
            if (reference.Count > target.Count)
            {
                while (reference.Count != target.Count)
                    target.Add(fill);
            }
            return target;
        }

        #endregion Private Methods

        #region Overrides

        /// <summary>Determines whether this instance is active.</summary>
        /// <returns>
        /// <c>true</c> if this instance is active; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsActive()
        {
            // This is the same comparison that BuildProcessResult uses to decide whether to return
            // real text and errors.
            return ActiveState == DeviceAddress;
        }


        /// <summary>Sets or clears bit 0 of the status byte.</summary>
        /// <param name="newBit">The new bit.</param>
        public override void SetEnabled(bool newBit)
        {
            // Goes through SetStatusByte, so setting bit 0 on an empty byte also sets bit 6.
            if (newBit)
            {
                SetStatusByte(AddRegisterBit(GetStatusByte(), 0));
            }
            else
            {
                SetStatusByte(RemoveRegisterBit(GetStatusByte(), 0));
            }
        }

        /// <summary>Sets or clears bit 2 of the status byte.</summary>
        /// <param name="length">The number of queued errors.</param>
        public override void SetErrorQueueLength(int length)
        {
            // Any positive length sets bit 2. Zero and negative lengths clear it.
            if (length > 0)
            {
                SetStatusByte(AddRegisterBit(GetStatusByte(), 2));
            }
            else
            {
                SetStatusByte(RemoveRegisterBit(GetStatusByte(), 2));
            }
        }

        /// <summary>Sets bit 2 of the standard event status register.</summary>
        public override void SetQueryError()
        {
            // Goes through SetStandardEventStatus, so status byte bit 5 is recomputed against
            // EventEnableMask.
            SetStandardEventStatus(AddRegisterBit(GetStandardEventStatus(), 2));
        }

        /// <summary>Sets bit 5 of the standard event status register.</summary>
        public override void SetCommandError()
        {
            // Also goes through SetStandardEventStatus, so a command error can raise status byte
            // bit 5 when the mask allows it.
            SetStandardEventStatus(AddRegisterBit(GetStandardEventStatus(), 5));
        }

        /// <summary>Resets the last error.</summary>
        public override void Run()
        {
            // Writes the same string-table value that ResetSequencerDefaults uses. ResetDefaults
            // uses a different one.
            lastError = StringTable.StringSlot28();
        }

        #endregion Overrides
    }
}
