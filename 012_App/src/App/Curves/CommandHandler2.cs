/*
 * Simulates an instrument's command handling for one configured interface: the constructor records
 * the interface and its address, stamps the start times, creates a CodeBook and then calls
 * LoadConfig with the file path. The private helpers serve the command code. ParseValues and
 * FirstToken split an incoming message on the first character of the StringTable separator.
 * JoinValues builds replies with the full separator string. SelectModeToken picks on/off reply
 * tokens according to IsAltMode. FindChannel looks a channel up in Channels, which must be
 * assigned first. The CreateHandler overloads wrap each kind of delegate in a
 * ParameterMessageHandler with the same fixed language and flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Localization;
using VirtualControlPanel.Communications.Simulator.Delegates;
using VirtualControlPanel.Communications.Simulator.Models;
using VirtualControlPanel.Communications.Simulator.Models.MessageHandlers;
using VirtualControlPanel.Products.Enums;

namespace App.Curves
{
    internal partial class CommandHandler2 : ErrorAwareModel, IFlagStore
    {
        private const int RetryCount = 3;
        // The termination string
        private const string LineTerminator = "\r\n";
        // Error message for not having an option installed
        private const string NoOptionMessage = "0,No Option Installed";

        /// <summary>
        /// The mode tokens are plain text; ConstantCurrentKeyword and ConstantVoltageKeyword
        /// further down hold the same "CC" and "CV", so editing one of these does not change the
        /// other.
        /// </summary>
        private const string ConstantCurrentMode = "CC";
        private const string CurrentLimitCommand = "CL";
        private const string ConstantVoltageMode = "CV";
        private const string ConstantPowerMode = "CP";

        // States for commands

        // ON state
        private const string OnState = "ON";
        // state value 0
        private const string ZeroCode = "0";
        // state value 1
        private const string OneCode = "1";
        // state value 2
        private const string TwoCode = "2";
        // state value 3
        private const string ThreeCode = "3";
        // state value 4
        private const string FourCode = "4";
        // state value 5
        private const string FiveCode = "5";
        // OFF state
        private const string OffState = "OFF";
        // MAX state
        private const string MaxKeyword = "MAX";
        // MIN state
        private const string MinKeyword = "MIN";
        // INF shorted format
        private const string InfinityKeyword = "INF";
        // INF long format
        private const string InfinityWord = "INFinity";

        // The format of a general error
        private const string GeneralErrorFormat = "-302 General Error;address {0}";
        // When a mandatory parameter is missing
        private const string MissingParameterFormat = "-109 Missing Parameter;address {0}";
        // When an invalid parameter was set
        private const string ParameterErrorFormat = "-220 Parameter Error;address {0}";
        // When a value is out of range
        private const string DataOutOfRangeFormat = "-222 Data Out Of Range;address {0}";
        /// <summary>
        /// Like the other error formats here, this one ends in a single {0} composite-format slot
        /// after "address". Formatting it with string.Format needs at least one argument, or a
        /// FormatException is thrown.
        /// </summary>
        private const string DataLoadEmptyFormat = "-286 Data Load Empty;address {0}";
        // When processing an unsupported number of parameters
        private const string UnexpectedParameterCountFormat = "-115 Unexpected number of parameters;address {0}";
        // When a program is currently running and trying to run a command
        private const string ProgramRunningFormat = "-284 Program Currently Running;address {0}";
        private const string LanSpecificFormat = "-201 LAN Specific Command;address {0}";
        private const string CommandErrorFormat = "-100 Command Error;address {0}";
        private const string IllegalParameterFormat = "Illegal parameter;address {0}";
        // There is no error
        private const string NoErrorResponse = "0,\"No error\"";

        private const string ResponseCode20 = "20";
        private const string FirmwareVersion = "1999.0";

        private const int MinimumIndex = 1;

        private const int DefaultPrecision = 3;
        private const int ChannelCount = 4;
        private const int BitMask = 31;
        private const int DefaultIndex = 0;

        private const double ToleranceThreshold = 0.05;

        // The comma separator character
        private const string ListSeparator = ",";

        private const string PrimaryMasterMode = "PMASTER";
        private const string LanInterfaceName = "LAN";
        private const string Rs232InterfaceName = "RS232";
        private const string Rs485InterfaceName = "RS485";
        private const string UsbInterfaceName = "USB";
        private const string OptionKeyword = "OPT";
        private const string OptionWord = "OPTion";

        private const int SampleLimit = 50;
        // The modes
        private const int ModeOff = 0;
        private const int ModeOne = 1;
        private const int ModeTwo = 2;
        private const int ModeThree = 3;

        // the max output value in percent
        private const double UpperLimitPercent = 100;
        // the min output value in percent
        private const double LowerLimitPercent = 0;

        private const double MaxScale = 100;
        private const double MinScale = 0;

        private const int ShortDelay = 5;
        private const int MediumDelay = 10;
        private const int LongDelay = 15;
        private const int TimeoutSeconds = 30;
        private const int LongTimeoutSeconds = 60;

        private const string NormalMode = "NORMAL";
        /// <summary>
        /// Holds the same text as NormalKeyword in the Step region, while NormalMode is the long
        /// spelling.
        /// </summary>
        private const string NormShortKeyword = "NORM";
        private const string TextFormat = "TEXT";

        private const int MaxBufferSize = 10000;
        private const int MinBufferSize = 0;

        /// <summary>
        /// The same 359.9 upper bound is repeated in MaxPhaseAngle and MaxRotation. Each constant
        /// is independent, so a range change has to be made in every one that the command code
        /// uses.
        /// </summary>
        private const double MaxAngle = 359.9;
        private const double MinAngle = 0;

        #region Step
        // The off value
        private const string OffKeyword = "OFF";

        // Semi-step value
        private const string SemiKeyword = "SEMI";

        // Full-step value
        private const string FullKeyword = "FULL";

        private const string ReverseKeyword = "REV";

        private const string NormalKeyword = "NORM";

        // Maximum phase
        private const double MaxPhaseAngle = 359.9;

        // Minimum phase
        private const double MinPhaseAngle = 0;
        #endregion Step

        private const string RandomKeyword = "RANDom";

        /// <summary>
        /// OffState, OffKeyword, OffSetting and DisabledKeyword all hold "OFF". Comparisons against
        /// any of them match the same text.
        /// </summary>
        private const string OffSetting = "OFF";
        private const string AutoKeyword = "AUTO";
        private const string SafeKeyword = "SAFE";
        private const string ConstantCurrentKeyword = "CC";
        private const string ConstantVoltageKeyword = "CV";

        private const string DisabledKeyword = "OFF";

        /// <summary>
        /// Holds the same value as DefaultTemperature, and TemperatureStep matches Resolution at
        /// 0.1.
        /// </summary>
        private const double MaxTemperature = 25.5;

        private const double Resolution = .1;

        private const int MaxCount = 9999;
        private const int MinCount = 1;
        private const int MaxPageCount = 9999;
        private const int MinPageCount = 1;
        private const double UnitValue = 1;
        private const double ZeroValue = 0;

        private const string FunctionStringKeyword = "FSTR";
        private const string TriggerExternalKeyword = "TRIGE";
        private const string TriggerBusKeyword = "TRIGB";
        /// <summary>
        /// These hold the same text as AutoKeyword and SafeKeyword above, so either pair matches
        /// the same input.
        /// </summary>
        private const string AutoTriggerKeyword = "AUTO";
        private const string SafeTriggerKeyword = "SAFE";
        private const string TriggerKeyword = "TRIG";

        #region Trigger mode
        private const string ImmediateKeyword = "IMMM";
        private const string StepKeyword = "STEP";
        private const string PulseKeyword = "PULSE";
        private const string ListKeyword = "LIST";
        #endregion Trigger mode

        #region Trigger function
        private const string DigitalKeyword = "DIG";

        // Voltage trigger
        private const string VoltageKeyword = "VOL";

        private const string ResistanceKeyword = "RES";
        #endregion Trigger function

        private const string AcKeyword = "AC";
        private const string AcDcKeyword = "ACDC";
        private const string DcKeyword = "DC";

        private const double MaxDecimalValue = 999.99;
        private const double SmallestStep = 0.0001;

        private const int StartIndex = 1;

        private const int InvalidIndex = -1;
        private const int BufferSize = 1024;
        private const int DecimalBase = 10;
        private const int MaxTimeoutMs = 10000;
        private const int MinTimeoutMs = 0;
        private const int LargeLimit = 100000;
        private const int ZeroLimit = 0;
        private const double VoltageStep = 1.25;
        private const double DefaultVoltage = 5;
        private const double DefaultOffset = 0;
        private const int PollIntervalMs = 10000;
        private const int PollStartMs = 0;
        private const double MaxRotation = 359.9;
        private const double MinRotation = 0;
        private const double DefaultTemperature = 25.5;
        private const double TemperatureStep = 0.1;
        private const double UnitScale = 1;
        private const int PercentLimit = 100;
        private const int PercentMin = 0;
        private const int MaxPort = 65535;
        private const int MinPort = 0;
        /// <summary>
        /// Baud rates are kept as strings, so they compare directly with message tokens without any
        /// numeric parsing.
        /// </summary>
        private const string Baud9600 = "9600";
        private const string Baud19200 = "19200";
        private const string Baud38400 = "38400";
        private const string Baud57600 = "57600";
        private const string Baud115200 = "115200";

        private const string DigitKeyword = "DIGIT";

        // Text mode
        private const string TextKeyword = "TEXT";

        private const int OneHourSeconds = 3600;
        private const int MinSubIndex = 1;
        private const int MaxSubIndex = 10;
        private const int ZeroSubIndex = 0;

        private const string FiveText = "5";
        private const string TenText = "10";
        private const double DefaultGain = 1;
        private const double Precision = .001;

        // Local
        private const string LocalKeyword = "LOC";

        // Remote
        private const string RemoteKeyword = "REM";

        // Lock the front panel
        private const string LockoutKeyword = "LLO";

        /// <summary>
        /// LocalModeKeyword and RemoteModeKeyword repeat the text of LocalKeyword and RemoteKeyword
        /// above.
        /// </summary>
        private const string LocalModeKeyword = "LOC";
        private const string RemoteModeKeyword = "REM";
        private const string BusKeyword = "BUS";
        private const string ExternalKeyword = "EXT";

        private const string PhaseKeyword = "PHS";
        private const string BusPhaseKeyword = "BPHS";
        private const string ExternalPhaseKeyword = "EPHS";

        private const double MaxFrequency = 10000;
        private const double MinFrequency = 0;

        /// <summary>
        /// Backing store for the Channels property, and null until that property is assigned.
        /// </summary>
        private IEnumerable<ChillerSimulator> channelList;
        private DateTime StartTime;
        private DateTime SessionStart;
        private CodeBook _context;
        private string channelCode;
        private string label;
        private bool isReady;
        private bool invertEnabled;
        private bool isEnabled;
        private bool isLatched;
        private double level;
        private double intensity;
        private string firmwareName;
        private string mode;
        /// <summary>
        /// Readonly, so the interface is fixed for the object's lifetime by the constructor's
        /// argument.
        /// </summary>
        private readonly EInterface InterfaceKind;
        private string LocalAddress;
        private string identifier;
        /// <summary>
        /// As a bool field it starts false, so SelectModeToken returns slots 13 and 14 until this
        /// is set to true.
        /// </summary>
        private bool IsAltMode;
        private string SelectedMode;
        private string IpAddressText;
        /// <summary>
        /// Stays null for every interface except EInterface.LAN.
        /// </summary>
        private IPAddress BoundAddress;
        private string RemoteName;
        private bool IsActive2;
        private uint IntervalSeconds;
        private string ServiceName;

        /// <summary>
        /// Initializes a new instance of the CommandHandler2 class.
        /// </summary>
        /// <param name="filePath">The configuration file path.</param>
        /// <param name="Interface">The interface.</param>
        public CommandHandler2(string filePath, EInterface Interface)
        {
            // InterfaceKind is assigned first because the LAN check just below reads it rather
            // than the parameter.
            InterfaceKind = Interface;

            // BoundAddress is set only for EInterface.LAN. IPAddress.Parse throws FormatException
            // if the table string is not a valid address.
            if (InterfaceKind == EInterface.LAN)
                BoundAddress = IPAddress.Parse(StringTable.StringSlot258());

            // Modbus, EtherCAT and USB share StringSlot10. Simulator, and any enum value not
            // listed here, leaves LocalAddress null.
            switch (Interface)
            {
                case EInterface.LAN:
                    LocalAddress = StringTable.StringSlot7();
                    break;
                case EInterface.GPIB:
                    LocalAddress = StringTable.StringSlot8();
                    break;
                case EInterface.RS:
                    LocalAddress = StringTable.StringSlot9();
                    break;
                case EInterface.Modbus:
                    LocalAddress = StringTable.StringSlot10();
                    break;
                case EInterface.EtherCAT:
                    LocalAddress = StringTable.StringSlot10();
                    break;
                case EInterface.USB:
                    LocalAddress = StringTable.StringSlot10();
                    break;
                case EInterface.Simulator:
                    break;
            }

            // The path is kept in identifier and then handed to LoadConfig, so the two always name
            // the same file.
            identifier = filePath;
            // StartTime and SessionStart come from two separate DateTime.Now reads, so they can
            // differ by a few ticks.
            StartTime = DateTime.Now;
            SessionStart = DateTime.Now;
            _context = new CodeBook();

            // LoadConfig runs last, after the interface fields, both timestamps and _context have
            // been set, so it can rely on all of them.
            LoadConfig(identifier);
        }

        #region Local Methods
        /// <summary>
        /// FindChannel enumerates this, so it must be assigned before any lookup.
        /// </summary>
        private IEnumerable<ChillerSimulator> Channels
        {
            get => channelList;
            set => channelList = value;
        }

        public override string NoError
        {
            get
            {
                // The value is fetched from the string table on every read; no copy is cached.
                return StringTable.StringSlot6();
            }
        }

        /// <summary>
        /// Extracts double[] from a message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <returns>
        /// double values
        /// </returns>
        private IList<double> ParseValues(string message)
        {
            try
            {
                // Splits on only the first character of the separator string, while JoinValues
                // joins with the whole string. The two match exactly only for a one-character
                // separator.
                var data_tokens = message.Split(StringTable.StringSlot15()[0]);
                var data_result = new List<double>();

                // The loop starts at 1, so the first token (the command head) is skipped. A
                // message with no separator gives an empty list, not null.
                for (int data_counter = 1;
                            data_counter < data_tokens.Count();
                            data_counter++)
                {
                    string value = data_tokens[data_counter];
                    double data_value;
                    // double.TryParse uses the current culture, so decimal separators follow the
                    // machine's regional settings.
                    if (double.TryParse(value, out data_value))
                    {
                        // Every value must lie in [-1, 1]. For example, tokens {head, 0.5, -1}
                        // yield {0.5, -1}, but {head, 0.5, 2} returns null for the whole message.
                        // No partial list is ever returned.
                        if (data_value <= 1d && data_value >= -1d)
                        {
                            data_result.Add(data_value);
                        }
                        else
                        {
                            return null;
                        }
                    }
                    else
                    {
                        return null;
                    }
                }
                return data_result.ToList();
            }
            catch
            {
                // Any exception, including a NullReferenceException from a null message, is turned
                // into a null result, so callers only need to check for null.
                return null;
            }
        }

        private string FirstToken(string message)
        {
            // Unlike ParseValues, this has no try/catch, so a null message throws. A message
            // without a separator returns the whole message as its head.
            var input = message.Split(StringTable.StringSlot15()[0]);

            if (input.Any())
            {
                return input[0];
            }

            return null;
        }

        /// <summary>
        /// Gets the associated message.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>
        /// ChillerSimulator
        /// </returns>
        public ChillerSimulator FindChannel(uint index)
        {
            // check for null message
            if (index == uint.MaxValue)
            { return null; }

            // Returns the message at the index
            foreach (var command in Channels)
            {
                // The first channel whose ChannelNumber equals index wins. Later channels with the
                // same ChannelNumber are never reached.
                if (index == command.ChannelNumber)
                    return command;
            }

            // A missing channel throws a plain Exception rather than returning null. Callers that
            // expect absence must catch it. If Channels was never assigned, the foreach throws
            // NullReferenceException before reaching this line.
            throw new Exception();
        }

        /// <summary>
        /// Generates a portion of the list given the count and index.
        /// </summary>
        /// <param name="values">The values to extract from.</param>
        /// <param name="count">The count of values needed.</param>
        /// <param name="index">The index.; Zero base</param>
        /// <returns>
        /// a portion of the list
        /// </returns>
        private IEnumerable<double> SliceValues(IEnumerable<double> values, int count, int index = 0)
        {
            // The list is copied on each call, and GetRange is zero-based. For example, values {a,
            // b, c, d} with count 2 and index 1 give {b, c}. A negative index or count throws
            // ArgumentOutOfRangeException, and index + count greater than the length throws
            // ArgumentException.
            return (values.ToList().GetRange(index, count));
        }

        /// <summary>
        /// A string from the input values.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="values">The values.</param>
        /// <returns>
        /// A comma separated list
        /// </returns>
        private string JoinValues<T>(IEnumerable<T> values)
        {
            // Joins with the full separator string, which gives n−1 separators for n values. Null
            // elements come out as empty text, and an empty sequence gives an empty string.
            return string.Join<T>(StringTable.StringSlot15(), values);
        }

        /// <summary>
        /// Turn a boolean into an output value
        /// </summary>
        /// <param name="value">The toggle.</param>
        /// <returns>
        /// the related output values
        /// </returns>
        private string SelectModeToken(bool value)
        {
            // The IsAltMode flag picks between two reply vocabularies: slots 11 and 12 when it is
            // set, slots 13 and 14 otherwise. The bool argument then picks the true or false token
            // within the chosen pair.
            if (IsAltMode)
            {
                if (value)
                {
                    return StringTable.StringSlot11();
                }
                else
                {
                    return StringTable.StringSlot12();
                }
            }
            else
            {
                if (value)
                {
                    return StringTable.StringSlot13();
                }
                else
                {
                    return StringTable.StringSlot14();
                }
            }
        }

        /// <summary>
        /// Both arguments default to null, so CreateResult() gives a ProcessResult with no answer
        /// and no command.
        /// </summary>
        private ProcessResult CreateResult(string answer = null, string command = null)
        { return new ProcessResult(answer, command); }

        /// <summary>
        /// The four overloads differ only in delegate type, and the compiler picks one by the type
        /// of action. Each passes default(ELanguage), the enum's zero value, together with false. A
        /// change to these settings must be copied into all four.
        /// </summary>
        private static MessageHandler CreateHandler(GetAssociatedMessage modelResponse, CommandHandler action)
        {
            return new ParameterMessageHandler(modelResponse, action, default(ELanguage), false);
        }

        private static MessageHandler CreateHandler(GetAssociatedMessage modelResponse, ProcessRequestHandler action)
        {
            return new ParameterMessageHandler(modelResponse, action, default(ELanguage), false);
        }

        private static MessageHandler CreateHandler(GetAssociatedMessage modelResponse, QueryHandler action)
        {
            return new ParameterMessageHandler(modelResponse, action, default(ELanguage), false);
        }
        private static MessageHandler CreateHandler(GetAssociatedMessage modelResponse, ProcessResponseHandler action)
        {
            return new ParameterMessageHandler(modelResponse, action, default(ELanguage), false);
        }
        #endregion
    }
}
