/*
 * Holds the user-changeable logger settings as typed values and applies string updates to them.
 * Each setting key belongs to one of three dictionaries, for bool, color string and int values,
 * which are built at construction with defaults. SetValue finds the dictionary that owns the key
 * and hands the string to that key's UserAttribute, which keeps it only when its validator accepts
 * it. The typed getters then read back the current value, or null for a key of another type. Keys
 * lists all twenty keys for callers that iterate them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VirtualControlPanel.CrossPlatform.Services.FriendlyLogger
{
    /// <summary>
    /// This class hold the settings which are the customer can change and apply for the friendly logger
    /// </summary>
    public class FriendlyLoggerSettings
    {
        /// <summary>
        /// Each setting lives in one of these dictionaries, chosen by value type; that choice
        /// decides which getter can read it and which validator and converter SetValue uses.
        /// Together they hold 20 entries: 14 bool, 5 color and 1 interval.
        /// </summary>
        Dictionary<string, UserAttribute<bool>> BoolValueDict;
        Dictionary<string, UserAttribute<string>> StringValueDict;
        Dictionary<string, UserAttribute<int>> IntValueDict;

        /// <summary>
        /// Cache for the Keys property; it stays null until Keys is first read.
        /// </summary>
        IEnumerable<string> keys;

        /// <summary>
        /// Format for the exception text thrown by the converters when a string cannot become a
        /// value; the color and interval converters use it as well as the bool one.
        /// </summary>
        const string UnknownValue = "Unknown boolean value = {0}";

        /// <summary>
        /// Color names are matched exactly against incoming strings, so the spelling and capitals
        /// here, such as the space in "Spring Green", are what a caller must send.
        /// </summary>
        private const string RedColor = "Red";
        private const string YellowColor = "Yellow";
        private const string BlueColor = "Blue";
        private const string OrangeColor = "Orange";
        private const string PinkColor = "Pink";
        private const string PurpleColor = "Purple";
        private const string LightGreenColor = "Spring Green";
        private const string GreenColor = "Green";
        private const string WhiteColor = "White";
        private const string AccentColor = "Accent";
        /// <summary>
        /// Starting values for the bool settings; automatic sampling starts off and every other
        /// switch here starts on.
        /// </summary>
        const bool ShowSamplesStateDefault = true;
        const bool AutomaticSamplerStateDefault = false;
        const bool MeasuredVoltageOnDefault = true;
        const bool ProgrammingVoltageOnDefault = true;
        const bool MeasuredCurrentOnDefault = true;
        const bool ProgrammingCurrentOnDefault = true;
        const bool EventsEnableDefault = true;
        const bool CommandsEnableDefault = true;
        const bool ConnectionEventEnableDefault = true;
        const bool ReconnectionEventEnableDefault = true;
        const bool DiconnectionEventEnableDefault = true;
        const bool TimeoutEventEnableDefault = true;
        const bool SetComandEnableDefault = true;
        const bool QueryComandEnableDefault = true;
        const bool ErrorComandEnableDefault = true;
        const bool ResponseComandEnableDefault = true;
        /// <summary>
        /// Instance fields, unlike the consts around them, but still set by field initializers that
        /// run before the constructor body, so InitializeClass sees them filled in.
        /// </summary>
        string SetCommandColorDefault = WhiteColor;
        string QueryCommandColorDefault = WhiteColor;
        string ResponseCommandColorDefault = AccentColor;
        string ErrorCommandColorDefault = RedColor;
        /// <summary>
        /// Starting sampler interval of 20, kept until a valid value of 1 or more is set.
        /// </summary>
        const int AutomaticSamplerIntervalDefault = 20;

        /// <summary>
        /// Public and mutable: IsColorValid reads this list at each call, so any name added or
        /// removed here changes which colors SetValue accepts.
        /// </summary>
        public List<string> AllColors = new List<string> { RedColor, YellowColor, BlueColor, OrangeColor, PinkColor, PurpleColor, LightGreenColor, GreenColor, WhiteColor, AccentColor };

        /// <summary>
        /// Constructor
        /// </summary>
        public FriendlyLoggerSettings()
        {
            // Must run before any SetValue or getter call, since those read the dictionaries it
            // creates; it relies on the field initializers above having already run.
            InitializeClass();
        }

        #region Public Properties

        /// <summary>
        /// Key for "Display Sampling" option
        /// </summary>
        public string ShowSamplesKey { get { return "ShowSamples"; } }

        /// <summary>
        /// Key for "Automatic Sampling" option
        /// </summary>
        public string AutomaticSamplerEnableKey { get { return "AutomaticSamplerEnable"; } }

        /// <summary>
        /// Key for "Automatic sampling interval" option
        /// </summary>
        public string AutomaticSamplerIntervalKey { get { return "AutomaticSamplerInterval"; } }

        /// <summary>
        /// Key for "Measured voltage enable" option
        /// </summary>
        public string MeasuredVoltageEnableKey { get { return "MeasuredVoltageEnable"; } }

        /// <summary>
        /// Key for "Programming voltage enable" option
        /// </summary>
        public string ProgrammingVoltageEnableKey { get { return "ProgrammingVoltageEnable"; } }

        /// <summary>
        /// Key for "Measured current enable" option
        /// </summary>
        public string MeasuredCurrentEnableKey { get { return "MeasuredCurrentEnable"; } }

        /// <summary>
        /// Key for "Programming current enable" option
        /// </summary>
        public string ProgrammingCurrentEnableKey { get { return "ProgrammingCurrentEnable"; } }

        /// <summary>
        /// Key for "Events Color" option
        /// </summary>
        public string EventsColorKey { get { return "EventsColor"; } }

        /// <summary>
        /// Key for "Connection event enable" option
        /// </summary>
        public string ConnectionEventEnableKey { get { return "ConnectionEventEnable"; } }

        /// <summary>
        /// Key for "Reconnection event enable" option
        /// </summary>
        public string ReconnectionEventEnableKey { get { return "ReconnectionEventEnable"; } }

        /// <summary>
        /// Key for "Disconnection event enable" option
        /// </summary>
        public string DisconnectionEventEnableKey { get { return "DiconnectionEventEnable"; } }

        /// <summary>
        /// Key for "Timeout event enable" option
        /// </summary>
        public string TimeoutEventEnableKey { get { return "TimeoutEventEnable"; } }

        /// <summary>
        /// Key for "Set Command enable" option
        /// </summary>
        public string SetComandEnableKey { get { return "SetCommandEnable"; } }

        /// <summary>
        /// Key for "Query Command enable" option
        /// </summary>
        public string QueryComandEnableKey { get { return "QueryCommandEnable"; } }

        /// <summary>
        /// Key for "Error Command enable" option
        /// </summary>
        public string ErrorComandEnableKey { get { return "ErrorCommandEnable"; } }

        /// <summary>
        /// Key for "Response Command enable" option
        /// </summary>
        public string ResponseComandEnableKey { get { return "ResponseCommandEnable"; } }

        /// <summary>
        /// Key for "Set Command color" option
        /// </summary>
        public string SetCommandColorKey { get { return "SetCommandColor"; } }

        /// <summary>
        /// Key for "Query Command color" option
        /// </summary>
        public string QueryCommandColorKey { get { return "QueryCommandColor"; } }

        /// <summary>
        /// Key for "Response Command color" option
        /// </summary>
        public string ResponseCommandColorKey { get { return "ResponseCommandColor"; } }

        /// <summary>
        /// Key for "Error Command color" option
        /// </summary>
        public string ErrorCommandColorKey { get { return "ErrorCommandColor"; } }

        /// <summary>
        /// All the keys dictionary
        /// </summary>
        public IEnumerable<string> Keys
        {
            get
            {
                // Built once on the first read and reused afterwards, listing the same 20 keys the
                // three dictionaries hold; the key properties return fixed strings, so the cached
                // list stays in step with them.
                if (keys == null)
                {
                    keys = new List<string>
                    {
                        ShowSamplesKey,
                        AutomaticSamplerEnableKey,
                        AutomaticSamplerIntervalKey,
                        MeasuredVoltageEnableKey,
                        ProgrammingVoltageEnableKey,
                        MeasuredCurrentEnableKey,
                        ProgrammingCurrentEnableKey,
                        ConnectionEventEnableKey,
                        ReconnectionEventEnableKey,
                        DisconnectionEventEnableKey,
                        TimeoutEventEnableKey,
                        EventsColorKey,
                        SetComandEnableKey,
                        QueryComandEnableKey,
                        ErrorComandEnableKey,
                        ResponseComandEnableKey,
                        SetCommandColorKey,
                        QueryCommandColorKey,
                        ResponseCommandColorKey,
                        ErrorCommandColorKey,
                    };
                }

                return keys;
            }
        }
        #endregion


        /// <summary>
        /// Pairs each key with a UserAttribute whose validator and converter match its type,
        /// through the Create helpers below. A new setting needs its key property, an entry here
        /// and an entry in Keys, or Keys and the dictionaries will list different settings.
        /// </summary>
        void InitializeClass()
        {
            BoolValueDict = new Dictionary<string, UserAttribute<bool>>
            {
                {ShowSamplesKey, CreateStateAttribute(ShowSamplesKey, ShowSamplesStateDefault)},
                {AutomaticSamplerEnableKey, CreateStateAttribute(AutomaticSamplerEnableKey, AutomaticSamplerStateDefault)},
                {MeasuredVoltageEnableKey, CreateStateAttribute(MeasuredVoltageEnableKey, MeasuredVoltageOnDefault)},
                {ProgrammingVoltageEnableKey, CreateStateAttribute(ProgrammingVoltageEnableKey, ProgrammingVoltageOnDefault)},
                {MeasuredCurrentEnableKey, CreateStateAttribute(MeasuredCurrentEnableKey, MeasuredCurrentOnDefault)},
                {ProgrammingCurrentEnableKey, CreateStateAttribute(ProgrammingCurrentEnableKey, ProgrammingCurrentOnDefault)},
                {ConnectionEventEnableKey, CreateStateAttribute(ConnectionEventEnableKey, ConnectionEventEnableDefault)},
                {ReconnectionEventEnableKey, CreateStateAttribute(ReconnectionEventEnableKey, ReconnectionEventEnableDefault)},
                {DisconnectionEventEnableKey, CreateStateAttribute(DisconnectionEventEnableKey, DiconnectionEventEnableDefault)},
                {TimeoutEventEnableKey, CreateStateAttribute(TimeoutEventEnableKey, TimeoutEventEnableDefault)},
                {SetComandEnableKey, CreateStateAttribute(SetComandEnableKey, SetComandEnableDefault)},
                {QueryComandEnableKey, CreateStateAttribute(QueryComandEnableKey, QueryComandEnableDefault)},
                {ResponseComandEnableKey, CreateStateAttribute(ResponseComandEnableKey, ResponseComandEnableDefault)},
                {ErrorComandEnableKey, CreateStateAttribute(ErrorComandEnableKey, ErrorComandEnableDefault)},
            };

            // Color settings; EventsColor is created with the error-command default, so it starts
            // as Red like ErrorCommandColor.
            StringValueDict = new Dictionary<string, UserAttribute<string>>
            {
                {SetCommandColorKey, CreateColorAttribute(SetCommandColorKey, SetCommandColorDefault)},
                {QueryCommandColorKey, CreateColorAttribute(QueryCommandColorKey, QueryCommandColorDefault)},
                {ResponseCommandColorKey, CreateColorAttribute(ResponseCommandColorKey, ResponseCommandColorDefault)},
                {ErrorCommandColorKey, CreateColorAttribute(ErrorCommandColorKey, ErrorCommandColorDefault)},
                {EventsColorKey, CreateColorAttribute(EventsColorKey, ErrorCommandColorDefault)},
            };

            // The interval is the only int setting, so GetIntValue returns a value for
            // AutomaticSamplerIntervalKey alone.
            IntValueDict = new Dictionary<string, UserAttribute<int>>
            {
                {AutomaticSamplerIntervalKey, CreateIntervalAttribute(AutomaticSamplerIntervalKey, AutomaticSamplerIntervalDefault)},
            };
        }

        /// <summary>
        /// Reached through SetValue only after IsIntervalValid has accepted the string, so the
        /// throw is not hit on that path; the at-least-1 range check lives in the validator, not
        /// here.
        /// </summary>
        int ConvertToInterval(string interval)
        {
            if (int.TryParse(interval, out var value))
            {
                return value;
            }
            throw new Exception(string.Format(UnknownValue, interval));
        }

        /// <summary>
        /// Repeats the IsColorValid check, so through SetValue the string is already known to be in
        /// AllColors and comes back unchanged.
        /// </summary>
        string ConvertToColor(string color)
        {
            if (IsColorValid(color))
            {
                return color;
            }
            throw new Exception(string.Format(UnknownValue, color));
        }

        /// <summary>
        /// Case-insensitive: true.ToString() is "True", lowered to "true", so "TRUE" gives true and
        /// "False" gives false; any other text throws, but SetValue screens that out first through
        /// IsBoolValid.
        /// </summary>
        bool ConvertToBool(string value)
        {
            if (value.ToLower() == true.ToString().ToLower())
            {
                return true;
            }

            if (value.ToLower() == false.ToString().ToLower())
            {
                return false;
            }

            throw new Exception(string.Format(UnknownValue, value));
        }

        /// <summary>
        /// Exact, case-sensitive match against AllColors: "Red" passes, while "red" fails and
        /// leaves the setting as it was. A null string is simply not found, so it is rejected
        /// rather than throwing.
        /// </summary>
        bool IsColorValid(string color)
        {
            return AllColors.Contains(color);
        }

        /// <summary>
        /// Calls ToLower on the value, so a null string throws here instead of being rejected; text
        /// such as "yes" or "1" returns false and the setting keeps its value.
        /// </summary>
        bool IsBoolValid(string state)
        {
            return state.ToLower() == true.ToString().ToLower() || state.ToLower() == false.ToString().ToLower();
        }

        /// <summary>
        /// Needs a whole number of at least 1: "5" passes, "0" and "-3" fail, and "2.5" or "abc"
        /// fail to parse. int.TryParse with default styles also accepts surrounding spaces, so " 7
        /// " passes and becomes 7.
        /// </summary>
        bool IsIntervalValid(string interval)
        {
            if (int.TryParse(interval, out var value) && value >= 1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Each Create helper binds a key and default to the validator and converter for one value
        /// type; inside UserAttribute.SetValue the validator runs before the converter, which keeps
        /// the converters' throw paths out of reach.
        /// </summary>
        UserAttribute<bool> CreateStateAttribute(string key, bool defualtValue)
        {
            return new UserAttribute<bool>(key, defualtValue, IsBoolValid, ConvertToBool);
        }

        UserAttribute<string> CreateColorAttribute(string key, string defualtValue)
        {
            return new UserAttribute<string>(key, defualtValue, IsColorValid, ConvertToColor);
        }

        UserAttribute<int> CreateIntervalAttribute(string key, int defualtValue)
        {
            return new UserAttribute<int>(key, defualtValue, IsIntervalValid, ConvertToInterval);
        }

        /// <summary>
        /// Invoked when notified that some setting was changed
        /// </summary>
        /// <param name="key">Setting Key</param>
        /// <param name="value">Setting value</param>
        public void SetValue(string key, string value)
        {
            // Checks the bool, then color, then int dictionary; a key found in none is ignored
            // without error, as is a value its validator rejects. Example:
            // SetValue(AutomaticSamplerIntervalKey, "0") finds the int entry, fails the at-least-1
            // check and leaves the interval at 20. A null key throws from ContainsKey.
            if (BoolValueDict.ContainsKey(key))
            {
                BoolValueDict[key].SetValue(value);
            }
            else if (StringValueDict.ContainsKey(key))
            {
                StringValueDict[key].SetValue(value);
            }
            else if (IntValueDict.ContainsKey(key))
            {
                IntValueDict[key].SetValue(value);
            }
        }

        /// <summary>
        /// Retrieve the bool setting value
        /// </summary>
        /// <param name="key">Setting Key</param>
        /// <returns>Return the boolian value, if not exist nullbale bool</returns>
        public bool? GetBoolValue(string key)
        {
            // Returns null both for an unknown key and for a key of another type; for example
            // GetBoolValue(AutomaticSamplerIntervalKey) is null because that key lives in the int
            // dictionary.
            if (BoolValueDict.ContainsKey(key))
            {
                return BoolValueDict[key].Value;
            }

            return null;
        }

        /// <summary>
        /// Retrieve the int setting value
        /// </summary>
        /// <param name="key">Setting Key</param>
        /// <returns>Return the int value, if not exist nullable int</returns>
        public int? GetIntValue(string key)
        {
            // Only AutomaticSamplerIntervalKey is held here, so any other key returns null.
            if (IntValueDict.ContainsKey(key))
            {
                return IntValueDict[key].Value;
            }

            return null;
        }

        /// <summary>
        /// Retrieve the string setting value
        /// </summary>
        /// <param name="key">Setting Key</param>
        /// <returns>Return the string value, if not exist null</returns>
        public string GetStringValue(string key)
        {
            // Returns null for any key outside the five color keys, bool and int keys included.
            if (StringValueDict.ContainsKey(key))
            {
                return StringValueDict[key].Value;
            }

            return null;
        }
    }
}
