/*
 * Backs a settings window for the friendly logger: it loads stored logger options into bindable
 * properties, checks the sampler interval, and writes every option back when the user saves. The
 * constructor resolves the preference store from the container and fills the properties through
 * their setters while IsModuleInitialized is false, so loading never triggers the query/response
 * prompt. InitializeViewModel must run afterwards to register the interval validation. Saving
 * persists all values, sets IsChanged and closes the window; cancelling only closes it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using FenleVik.CoreHelpers.BootstrapCore;
using FenleVik.CoreHelpers.UI;
using FenleVik.WindowsHelpers;
using VirtualControlPanel.CrossPlatform.AbstractInterfaces;
using VirtualControlPanel.CrossPlatform.Services.FriendlyLogger;
using VirtualControlPanel.GUI.ViewModels.Base;
using VirtualControlPanel.Products.Interfaces;
using VirtualControlPanel.UserMessages;

namespace VirtualControlPanel.GUI.ViewModels.FriendlyLogger
{
    /// <summary>
    /// Sub-window view model; each setting is a field-backed property that raises change
    /// notification, and a few setters add side effects (save-button state, user prompt).
    /// </summary>
    internal class FriendlyLoggerSettingsViewModel : SubWindowBaseViewModel, IConstant
    {
        /// <summary>
        /// Inclusive upper bound for the sampler interval, shared by validation, save-button
        /// enabling and the tooltip text.
        /// </summary>
        private const int MaxInterval = 86400;
        private const int MinInterval = 5;

        private IAppPreferenceXml appPreferenceXml;

        /// <summary>
        /// Stays false while stored values are applied in InitializeClass, which keeps
        /// AskUserEnableQueryResponseIfNeed silent during loading; set true once loading ends.
        /// </summary>
        private bool IsModuleInitialized;

        private bool measuredVoltageChecked;
        private bool measuredCurrentChecked;
        private bool programmingVoltageChecked;
        private bool programmingCurrentChecked;
        private bool automaticSamplerEnabled;
        private string automaticSamplerInterval;
        private bool connectionEventChecked;
        private bool disconnectionEventChecked;
        private bool reconnectionEventChecked;
        private bool timeoutEventChecked;
        private bool setCommandChecked;
        private bool queryCommandChecked;
        private bool responseCommandChecked;
        private bool errorCommandChecked;
        private string eventsColor;
        private string setCommandColor;
        private string queryCommandColor;
        private string responseCommandColor;
        private string errorCommandColor;
        private string  timeoutEventColor;
        private IEnumerable<string> colors;
        private bool saveButtonEnabled;
        private bool showSamplesChecked;
        private ICommand cancelCommand;
        private ICommand saveCommand;

        #region Constructor
        /// <summary>
        /// Settings are loaded here, so IAppPreferenceXml must already be resolvable from
        /// ContainerManager when the window's view model is created.
        /// </summary>
        public FriendlyLoggerSettingsViewModel()
        {
            InitializeClass();
        }
        #endregion

        #region Validation
        /// <summary>
        /// Per-column validation callback: null means valid, and only AutomaticSamplerInterval is
        /// checked. Traces: "10" parses and is in range, so null; "3" or "-5" parse but fall
        /// outside 5..86400, so the range message; "99999999999" fails Int32 parsing but is all
        /// digits, so it still gets the range message; "abc" gets the general out-of-range message.
        /// An empty string also fails parsing but passes IsNumber, so it gets the range message
        /// too.
        /// </summary>
        private string Validation(string columnName)
        {
            if (columnName == nameof(AutomaticSamplerInterval))
            {
                if (Int32.TryParse(AutomaticSamplerInterval, out int intValue))
                {
                    if (IsIntervalValid(intValue)) { return null; }
                    return String.Format(UserWarnings.IntervalRangeMessage, MinInterval, MaxInterval);
                }
                else if (IsNumber(AutomaticSamplerInterval))
                {
                    return String.Format(UserWarnings.IntervalRangeMessage, MinInterval, MaxInterval);
                }
                else if (!String.IsNullOrEmpty(AutomaticSamplerInterval))
                {
                    return UserWarnings.CounterGeneralOutOfRange;
                }
            }
            return null;
        }
        #endregion


        #region Properties
        /// <summary>
        /// False after construction; becomes true only on the save path, after the settings have
        /// been written.
        /// </summary>
        public bool IsChanged { get; private set; }
        public bool MeasuredVoltageChecked
        {
            get { return measuredVoltageChecked; }
            set { measuredVoltageChecked = value; OnPropertyChanged(); }
        }
        public bool MeasuredCurrentChecked
        {
            get { return measuredCurrentChecked; }
            set { measuredCurrentChecked = value; OnPropertyChanged(); }
        }
        public bool ProgrammingVoltageChecked
        {
            get { return programmingVoltageChecked; }
            set { programmingVoltageChecked = value; OnPropertyChanged(); }
        }
        public bool ProgrammingCurrentChecked
        {
            get { return programmingCurrentChecked; }
            set { programmingCurrentChecked = value; OnPropertyChanged(); }
        }
        /// <summary>
        /// Turning the sampler on while ShowSamplesChecked is already on may prompt the user. The
        /// prompt is async void, so OnPropertyChanged below fires before the user answers.
        /// </summary>
        public bool AutomaticSamplerEnabled
        {
            get { return automaticSamplerEnabled; }
            set 
            {
                automaticSamplerEnabled = value;
                if (value && ShowSamplesChecked) 
                {
                    AskUserEnableQueryResponseIfNeed();
                }
                OnPropertyChanged(); 
            }
        }
        /// <summary>
        /// The save button follows the same parse-and-range test as validation. "4" disables it,
        /// "5" and "86400" enable it, and "1e3" or "" disable it. If no interval is stored, this
        /// setter never runs during loading and the button keeps its default false state.
        /// </summary>
        public string AutomaticSamplerInterval
        {
            get { return automaticSamplerInterval; }
            set
            {
                automaticSamplerInterval = value;
                // Enable/Disable save button
                if (Int32.TryParse(value, out int counter)){
                    SaveButtonEnabled = IsIntervalValid(counter);
                }
                else { SaveButtonEnabled = false; }

                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Built from the constants, so the displayed range always matches IsIntervalValid.
        /// </summary>
        public string IntervalToolTip
        {
            get { return "Set the interval time between samples.\n" +
                         $"Value should be in the range of {MinInterval}-{MaxInterval}"; }
        }
        public bool ConnectionEventChecked
        {
            get { return connectionEventChecked; }
            set { connectionEventChecked = value; OnPropertyChanged(); }
        }
        public bool DisconnectionEventChecked
        {
            get { return disconnectionEventChecked; }
            set { disconnectionEventChecked = value; OnPropertyChanged(); }
        }
        public bool ReconnectionEventChecked
        {
            get { return reconnectionEventChecked; }
            set { reconnectionEventChecked = value; OnPropertyChanged(); }
        }
        public bool TimeoutEventChecked
        {
            get { return timeoutEventChecked; }
            set { timeoutEventChecked = value; OnPropertyChanged(); }
        }
        public bool SetCommandChecked
        {
            get { return setCommandChecked; }
            set { setCommandChecked = value; OnPropertyChanged(); }
        }
        public bool QueryCommandChecked
        {
            get { return queryCommandChecked; }
            set { queryCommandChecked = value; OnPropertyChanged(); }
        }
        public bool ResponseCommandChecked
        {
            get { return responseCommandChecked; }
            set { responseCommandChecked = value; OnPropertyChanged(); }
        }
        public bool ErrorCommandChecked
        {
            get { return errorCommandChecked; }
            set { errorCommandChecked = value; OnPropertyChanged(); }
        }
        public string EventsColor
        {
            get { return eventsColor; }
            set { eventsColor = value; OnPropertyChanged(); }
        }
        public string SetCommandColor
        {
            get { return setCommandColor; }
            set { setCommandColor = value; OnPropertyChanged(); }
        }
        public string QueryCommandColor
        {
            get { return queryCommandColor; }
            set { queryCommandColor = value; OnPropertyChanged(); }
        }
        public string ResponseCommandColor
        {
            get { return responseCommandColor; }
            set { responseCommandColor = value; OnPropertyChanged(); }
        }
        public string ErrorCommandColor
        {
            get { return errorCommandColor; }
            set { errorCommandColor = value; OnPropertyChanged(); }
        }
        public string TimeoutEventColor
        {
            get { return timeoutEventColor; }
            set { timeoutEventColor = value; OnPropertyChanged(); }
        }
        public IEnumerable<string> Colors
        {
            get { return colors; }
            set { colors = value; OnPropertyChanged(); }
        }
        public bool SaveButtonEnabled
        {
            get { return saveButtonEnabled; }
            set { saveButtonEnabled = value; OnPropertyChanged(); }
        }
        /// <summary>
        /// Unlike AutomaticSamplerEnabled, checking this prompts whenever it becomes true, whether
        /// or not the sampler is enabled.
        /// </summary>
        public bool ShowSamplesChecked
        {
            get { return showSamplesChecked; }
            set 
            { 
                showSamplesChecked = value; 
                if (value)
                {
                    AskUserEnableQueryResponseIfNeed();
                }
                OnPropertyChanged(); 
            }
        }
        #endregion
        #region Commands
        /// <summary>
        /// Created on first access and cached, so bindings always receive the same command
        /// instance.
        /// </summary>
        public ICommand CancelCommand
        {
            get {
                if (cancelCommand == null)
                {
                    cancelCommand = new RelayCommand(CancelExecute);
                }
                return cancelCommand; 
            }
        }
        void CancelExecute(object a) { CloseWindow(); }

        public ICommand SaveCommand
        {
            get
            {
                if (saveCommand == null)
                {
                    saveCommand = new RelayCommand(SaveExecute);
                }
                return saveCommand;
            }
        }
        /// <summary>
        /// Order matters: settings are written before IsChanged is set and the window closes. No
        /// interval check is made here, because the save button's state is what gates this path.
        /// </summary>
        void SaveExecute(object a) 
        {
            SaveSettings();
            IsChanged = true;
            CloseWindow();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Asks only after loading has finished and only when query or response logging is off; a
        /// "yes" turns both on. Being async void, it returns to the calling setter at the await, so
        /// the setter finishes first and the checkboxes change later.
        /// </summary>
        private async void AskUserEnableQueryResponseIfNeed()
        {
            if (IsModuleInitialized)
            {
                if (!QueryCommandChecked || !ResponseCommandChecked)
                {
                    bool result = await NotifyDialogMessageYesNo(UserWarnings.NoteMessage,
                                                                 UserWarnings.AskUserEnableQueryResponseMessage);
                    if (result) 
                    {
                        QueryCommandChecked = true;
                        ResponseCommandChecked = true;
                    }
                }
            }
        }
        /// <summary>
        /// True only if every character is a decimal digit; an empty string returns true because
        /// the loop never runs. Validation uses it to tell numbers too large for Int32 apart from
        /// other text.
        /// </summary>
        private bool IsNumber(string s)
        {
            foreach (var symbol in s)
            {
                if (!Char.IsDigit(symbol))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Both bounds inclusive: 5 and 86400 pass, 4 and 86401 fail.
        /// </summary>
        private bool IsIntervalValid(int counter)
        {
            return (counter >= MinInterval && counter <= MaxInterval);
        }
        /// <summary>
        /// IsModuleInitialized is cleared before loading and set afterwards so that setter side
        /// effects stay silent. IsChanged is reset last so that loading never counts as a change.
        /// The resolved store is kept in the field for SaveSettings.
        /// </summary>
        private void InitializeClass()
        {
            IsModuleInitialized = false;
            // Resolve Interface
            IAppPreferenceXml appPreferenceXml = ContainerManager.Resolve<IAppPreferenceXml>();
            this.appPreferenceXml = appPreferenceXml;
            // Load Settings
            var settings = appPreferenceXml.GetLoggerSettings();
            InitializeSettings(settings);

            IsModuleInitialized = true;
            IsChanged = false;
            Colors = settings.AllColors;
        }

        /// <summary>
        /// Each option is applied only when the store returns a value (HasValue for bools and ints,
        /// non-empty for strings). Otherwise the property keeps its field default (false or null).
        /// Values go through the public setters, so change notifications and side effects fire for
        /// each.
        /// </summary>
        private void InitializeSettings(FriendlyLoggerSettings loggerSettings)
        {
            bool? boolValue = null;
            int? intValue = null;
            string stringValue = null;

            boolValue = loggerSettings.GetBoolValue(loggerSettings.MeasuredVoltageEnableKey);
            if (boolValue.HasValue)
            {
                MeasuredVoltageChecked = boolValue.Value;
            }
            boolValue = loggerSettings.GetBoolValue(loggerSettings.MeasuredCurrentEnableKey);
            if (boolValue.HasValue)
            {
                MeasuredCurrentChecked = boolValue.Value;
            }
            boolValue = loggerSettings.GetBoolValue(loggerSettings.ProgrammingVoltageEnableKey);
            if (boolValue.HasValue)
            {
                ProgrammingVoltageChecked = boolValue.Value;
            }
            boolValue = loggerSettings.GetBoolValue(loggerSettings.ProgrammingCurrentEnableKey);
            if (boolValue.HasValue)
            {
                ProgrammingCurrentChecked = boolValue.Value;
            }
            boolValue = loggerSettings.GetBoolValue(loggerSettings.AutomaticSamplerEnableKey);
            if (boolValue.HasValue)
            {
                AutomaticSamplerEnabled = boolValue.Value;
            }
            boolValue = loggerSettings.GetBoolValue(loggerSettings.ShowSamplesKey);
            if (boolValue.HasValue)
            {
                // Loaded after AutomaticSamplerEnabled. Either order is silent here, because
                // IsModuleInitialized is still false.
                ShowSamplesChecked = boolValue.Value;
            }
            // Stored as an integer and turned into text for the textbox; the setter then
            // recomputes SaveButtonEnabled from it.
            intValue = loggerSettings.GetIntValue(loggerSettings.AutomaticSamplerIntervalKey);
            if (intValue.HasValue)
            {
                AutomaticSamplerInterval = intValue.Value.ToString();
            }
            boolValue = loggerSettings.GetBoolValue(loggerSettings.ConnectionEventEnableKey);
            if (boolValue.HasValue)
            {
                ConnectionEventChecked = boolValue.Value;
            }
            boolValue = loggerSettings.GetBoolValue(loggerSettings.DisconnectionEventEnableKey);
            if (boolValue.HasValue)
            {
                DisconnectionEventChecked = boolValue.Value;
            }
            boolValue = loggerSettings.GetBoolValue(loggerSettings.ReconnectionEventEnableKey);
            if (boolValue.HasValue)
            {
                ReconnectionEventChecked = boolValue.Value;
            }
            boolValue = loggerSettings.GetBoolValue(loggerSettings.TimeoutEventEnableKey);
            if (boolValue.HasValue)
            {
                TimeoutEventChecked = boolValue.Value;
            }
            // An empty stored colour counts as missing and leaves EventsColor unchanged.
            stringValue = loggerSettings.GetStringValue(loggerSettings.EventsColorKey);
            if (!String.IsNullOrEmpty(stringValue))
            {
                EventsColor = stringValue;
            }
            boolValue = loggerSettings.GetBoolValue(loggerSettings.SetComandEnableKey);
            if (boolValue.HasValue)
            {
                SetCommandChecked = boolValue.Value;
            }
            boolValue =  loggerSettings.GetBoolValue(loggerSettings.QueryComandEnableKey);
            if (boolValue.HasValue)
            {
                QueryCommandChecked = boolValue.Value;
            }
            boolValue = loggerSettings.GetBoolValue(loggerSettings.ResponseComandEnableKey);
            if (boolValue.HasValue)
            {
                ResponseCommandChecked = boolValue.Value;
            }
            boolValue = loggerSettings.GetBoolValue(loggerSettings.ErrorComandEnableKey);
            if (boolValue.HasValue)
            {
                ErrorCommandChecked = boolValue.Value;
            }
            stringValue = loggerSettings.GetStringValue(loggerSettings.SetCommandColorKey);
            if (!String.IsNullOrEmpty(stringValue))
            {
                SetCommandColor = stringValue;
            }
            stringValue = loggerSettings.GetStringValue(loggerSettings.QueryCommandColorKey);
            if (!String.IsNullOrEmpty(stringValue))
            {
                QueryCommandColor = stringValue;
            }
            stringValue = loggerSettings.GetStringValue(loggerSettings.ResponseCommandColorKey);
            if (!String.IsNullOrEmpty(stringValue))
            {
                ResponseCommandColor = stringValue;
            }
            stringValue = loggerSettings.GetStringValue(loggerSettings.ErrorCommandColorKey);
            if (!String.IsNullOrEmpty(stringValue))
            {
                ErrorCommandColor = stringValue;
            }
        }

        /// <summary>
        /// Fetches a fresh settings object, writes every option as text, and hands the object back
        /// through SetLoggerDefaults. Bools become "True"/"False" and the interval is written
        /// exactly as typed. ToString is called on each colour, so the colour properties must be
        /// non-null when this runs.
        /// </summary>
        private void SaveSettings()
        {
            var loggerSettings = appPreferenceXml.GetLoggerSettings();

            loggerSettings.SetValue(loggerSettings.AutomaticSamplerEnableKey, this.AutomaticSamplerEnabled.ToString());
            loggerSettings.SetValue(loggerSettings.ShowSamplesKey, this.ShowSamplesChecked.ToString());
            // AutomaticSamplerInterval is already a string, so the interval's text is stored as
            // entered, not re-parsed.
            loggerSettings.SetValue(loggerSettings.AutomaticSamplerIntervalKey, this.AutomaticSamplerInterval.ToString());

            loggerSettings.SetValue(loggerSettings.MeasuredVoltageEnableKey, this.MeasuredVoltageChecked.ToString());
            loggerSettings.SetValue(loggerSettings.MeasuredCurrentEnableKey, this.MeasuredCurrentChecked.ToString());
            loggerSettings.SetValue(loggerSettings.ProgrammingVoltageEnableKey, this.ProgrammingVoltageChecked.ToString());
            loggerSettings.SetValue(loggerSettings.ProgrammingCurrentEnableKey, this.ProgrammingCurrentChecked.ToString());

            loggerSettings.SetValue(loggerSettings.EventsColorKey, this.EventsColor.ToString());
            loggerSettings.SetValue(loggerSettings.ConnectionEventEnableKey, this.ConnectionEventChecked.ToString());
            loggerSettings.SetValue(loggerSettings.DisconnectionEventEnableKey, this.DisconnectionEventChecked.ToString());
            loggerSettings.SetValue(loggerSettings.ReconnectionEventEnableKey, this.ReconnectionEventChecked.ToString());
            loggerSettings.SetValue(loggerSettings.TimeoutEventEnableKey, this.TimeoutEventChecked.ToString());

            loggerSettings.SetValue(loggerSettings.SetComandEnableKey, this.SetCommandChecked.ToString());
            loggerSettings.SetValue(loggerSettings.QueryComandEnableKey, this.QueryCommandChecked.ToString());
            loggerSettings.SetValue(loggerSettings.ErrorComandEnableKey, this.ErrorCommandChecked.ToString());
            loggerSettings.SetValue(loggerSettings.ResponseComandEnableKey, this.ResponseCommandChecked.ToString());

            loggerSettings.SetValue(loggerSettings.SetCommandColorKey, this.SetCommandColor.ToString());
            loggerSettings.SetValue(loggerSettings.QueryCommandColorKey, this.QueryCommandColor.ToString());
            loggerSettings.SetValue(loggerSettings.ResponseCommandColorKey, this.ResponseCommandColor.ToString());
            loggerSettings.SetValue(loggerSettings.ErrorCommandColorKey, this.ErrorCommandColor.ToString());

            appPreferenceXml.SetLoggerDefaults(loggerSettings);
        }
        #endregion
        #region Bootstrap
        /// <summary>
        /// Validation messages appear only after this runs, because Validation is registered once
        /// base initialization has completed.
        /// </summary>
        public async override Task InitializeViewModel()
        {
            await base.InitializeViewModel();
            // Enable validation
            AddValidationDelegate(Validation);
        }
        #endregion
    }
}
