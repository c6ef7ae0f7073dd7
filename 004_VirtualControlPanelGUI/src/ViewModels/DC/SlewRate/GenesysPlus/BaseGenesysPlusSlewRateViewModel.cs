/*
 * Backs a slew-rate tab for a DC supply with four numeric rates (voltage up/down, current up/down)
 * and a three-way mode (off, volt, curr). Each rate pairs an Input string that the user edits and
 * Validation checks with a Prog string that shows what the device reports. A Set command sends the
 * input, and only when the device accepts it, queries the value back into Prog through the
 * matching UpdateProg method. Mode changes disable the mode controls through SlewRateModeEnabled
 * while a request is in flight, then query the mode again. Subclasses poll the same Update methods
 * on a timer, gated by HasAllQueriesReceived, and InitializeViewModel resets the fields and
 * registers Validation.
 */
using System;
using System.Windows.Input;
using VirtualControlPanel.GUI.ViewModels.DC.Base;
using FenleVik.WindowsHelpers;
using VirtualControlPanel.Products.Enums;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.CrossPlatform.Enums;
using VirtualControlPanel.UserMessages;

namespace VirtualControlPanel.GUI.ViewModels.DC.SlewRate.GenesysPlus
{
    /// <summary>
    /// Shared base for the register and SCPI variants below, which add the timer polling on top of
    /// it.
    /// </summary>
    internal class BaseGenesysPlusSlewRateViewModel : BaseDCViewModel
    {
        #region PrivateField
        private const string Name = "Slew Rate";

        /// <summary>
        /// Numeric and text forms of each mode. UpdateSlewRateMode accepts either form in a reply,
        /// while the mode commands send only the text form.
        /// </summary>
        private const string SlewRateOffByInt = "0";
        private const string SlewRateVoltByInt = "1";
        private const string SlewRateCurrByInt = "2";
        private const string SlewRateOffByTxt = "off";
        private const string SlewRateVoltByTxt = "volt";
        private const string SlewRateCurrByTxt = "curr";

        #region Validation parameter

        /// <summary>
        /// Inclusive limits used by Validation. All four rates share the range 0.0001 to 999.99, so
        /// an input of 0 is rejected.
        /// </summary>
        private readonly double MaxVoltageSlewUp = 999.99;
        private readonly double MinVoltageSlewUp = 0.0001;

        private readonly double MaxVoltageSlewDown = 999.99;
        private readonly double MinVoltageSlewDown = 0.0001;

        private readonly double MaxCurrentSlewUp = 999.99;
        private readonly double MinCurrentSlewUp = 0.0001;

        private readonly double MaxCurrentSlewDown = 999.99;
        private readonly double MinCurrentSlewDown = 0.0001;

        #endregion

        /// <summary>
        /// Polling gate. The subclasses send a round of queries only while this is true and clear
        /// it when a round starts. UpdateSlewRateMode, whose query is the last of each round, sets
        /// it back. InitialClass sets it true so the next timer tick polls.
        /// </summary>
        protected bool HasAllQueriesReceived;

        /// <summary>
        /// Input fields hold what the user types, and the Set commands send that text as it stands.
        /// Prog fields hold the last value read back from the device.
        /// </summary>
        private string inputVoltageSlewUp;
        private string progVoltageSlewUp;

        private string inputVoltageSlewDown;
        private string progVoltageSlewDown;

        private string inputCurrentSlewUp;
        private string progCurrentSlewUp;

        private string inputCurrentSlewDown;
        private string progCurrentSlewDown;

        /// <summary>
        /// One flag per mode, written only by UpdateSlewRateMode from device replies.
        /// </summary>
        private bool slewRateOffMode;
        private bool slewRateVoltMode;
        private bool slewRateCurrMode;


        /// <summary>
        /// False while a mode change is in flight. The mode reply callbacks and the failed
        /// error-queue branch set it back to true.
        /// </summary>
        private bool slewRateModeEnabled;

        private ICommand setVoltageSlewUpCommand;
        private ICommand setVoltageSlewDownCommand;

        private ICommand setCurrentSlewUpCommand;
        private ICommand setCurrentSlewDownCommand;

        private ICommand slewRateOffModeChangedCommand;
        private ICommand slewRateVoltModeChangedCommand;
        private ICommand slewRateCurrModeChangedCommand;

        /// <summary>
        /// Mode text waiting for the device to accept it, shared by the volt and curr paths. It is
        /// kept after a rejection so the retry delegate can resend the same value, and it is reset
        /// to null once the device accepts it.
        /// </summary>
        private string TempSlewRrateParameter = null;

        #endregion

        #region Constructors

        /// <summary>
        /// Sets only the tab title. All other state is reset later, in InitializeViewModel.
        /// </summary>
        public BaseGenesysPlusSlewRateViewModel()
        {
            TabName = Name;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Registered with the base in InitializeViewModel. Given a property name, it returns null
        /// when the matching input is acceptable and a warning string otherwise, and unknown names
        /// also yield null. Empty input counts as valid. Otherwise the text must parse as a double
        /// within the inclusive range. For example, "1000" returns the range warning followed by
        /// the limits, and "abc" returns the numbers-only message.
        /// </summary>
        private string Validation(string columnName)
        {
            if (columnName == "InputVoltageSlewUp")
            {
                if (string.IsNullOrEmpty(InputVoltageSlewUp))
                {
                    return null;
                }

                // The max and min keywords are accepted as input only while the programming
                // language is SCPI; in any other language they fall through to TryParse and
                // fail as non-numeric.
                if ((InputVoltageSlewUp?.ToLower() == MaxParameterPrefix || InputVoltageSlewUp?.ToLower() == MinParameterPrefix) && Programming.GetLanguage() == ELanguage.SCPI)
                {
                    return null;
                }

                // TryParse uses the current culture, so the decimal separator the user must type
                // follows that culture.
                if (double.TryParse(InputVoltageSlewUp, out double Voltage))
                {
                    // Because the comparisons are negated, a parsed "NaN" fails both tests and
                    // gets the range warning.
                    if (!(Voltage >= MinVoltageSlewUp) || !(Voltage <= MaxVoltageSlewUp))
                    {
                        return UserWarnings.InputVoltageSlewUpRange + MinVoltageSlewUp.ToString() + " ~ " + MaxVoltageSlewUp.ToString();
                    }
                }
                else
                {
                    return UserWarnings.NumbersOnlyMessage;
                }
            }

            else if (columnName == "InputVoltageSlewDown")
            {
                if (string.IsNullOrEmpty(InputVoltageSlewDown))
                {
                    return null;
                }
                if ((InputVoltageSlewDown?.ToLower() == MaxParameterPrefix || InputVoltageSlewDown?.ToLower() == MinParameterPrefix) && Programming.GetLanguage() == ELanguage.SCPI)
                {
                    return null;
                }

                if (double.TryParse(InputVoltageSlewDown, out double Voltage))
                {
                    if (!(Voltage >= MinVoltageSlewDown) || !(Voltage <= MaxVoltageSlewDown))
                    {
                        return UserWarnings.InputVoltageSlewDownRange + MinVoltageSlewDown.ToString() + " ~ " + MaxVoltageSlewDown.ToString();
                    }
                }
                else
                {
                    return UserWarnings.NumbersOnlyMessage;
                }
            }

            else if (columnName == "InputCurrentSlewUp")
            {
                if (string.IsNullOrEmpty(InputCurrentSlewUp))
                {
                    return null;
                }
                if ((InputCurrentSlewUp?.ToLower() == MaxParameterPrefix || InputCurrentSlewUp?.ToLower() == MinParameterPrefix) && Programming.GetLanguage() == ELanguage.SCPI)
                {
                    return null;
                }

                if (double.TryParse(InputCurrentSlewUp, out double Current))
                {
                    // Same inclusive check as the voltage branches, done through a helper. NaN
                    // fails here too, since both comparisons are false.
                    if (!IsCurrentSlewUpInAcceptedRange(Current))
                    {
                        return UserWarnings.InputCurrentSlewUpRange + MinCurrentSlewUp.ToString() + " ~ " + MaxCurrentSlewUp.ToString();
                    }
                }
                else
                {
                    return UserWarnings.NumbersOnlyMessage;
                }
            }

            else if (columnName == "InputCurrentSlewDown")
            {
                if (string.IsNullOrEmpty(InputCurrentSlewDown))
                {
                    return null;
                }
                if ((InputCurrentSlewDown?.ToLower() == MaxParameterPrefix || InputCurrentSlewDown?.ToLower() == MinParameterPrefix) && Programming.GetLanguage() == ELanguage.SCPI)
                {
                    return null;
                }

                if (double.TryParse(InputCurrentSlewDown, out double Current))
                {
                    if (!IsCurrentSlewDownInAcceptedRange(Current))
                    {
                        return UserWarnings.InputCurrentSlewDownRange + MinCurrentSlewDown.ToString() + " ~ " + MaxCurrentSlewDown.ToString();
                    }
                }
                else
                {
                    return UserWarnings.NumbersOnlyMessage;
                }
            }
            return null;
        }
        #endregion
        #region Properties

        #region InputVoltageSlewUp
        /// <summary>
        /// Setters raise PropertyChanged on every assignment, even when the value is unchanged. The
        /// UpdateProg methods skip the assignment when the reply equals the number already shown.
        /// </summary>
        public string InputVoltageSlewUp
        {
            get
            {
                return inputVoltageSlewUp;
            }
            set
            {
                inputVoltageSlewUp = value;
                OnPropertyChanged(nameof(InputVoltageSlewUp));
            }
        }
        #endregion
        #region ProgVoltageSlewUp
        public string ProgVoltageSlewUp
        {
            get
            {
                return progVoltageSlewUp;
            }
            set
            {
                progVoltageSlewUp = value;
                OnPropertyChanged(nameof(ProgVoltageSlewUp));
            }
        }
        #endregion
        #region InputVoltageSlewUpWatermark
        /// <summary>
        /// Fixed hint text. The current fields reuse the same two strings.
        /// </summary>
        public string InputVoltageSlewUpWatermark
        {
            get
            {
                return "Set slew rate up";
            }
        }
        #endregion
        #region InputVoltageSlewDown
        public string InputVoltageSlewDown
        {
            get
            {
                return inputVoltageSlewDown;
            }
            set
            {
                inputVoltageSlewDown = value;
                OnPropertyChanged(nameof(InputVoltageSlewDown));
            }
        }
        #endregion
        #region ProgVoltageSlewDown
        public string ProgVoltageSlewDown
        {
            get
            {
                return progVoltageSlewDown;
            }
            set
            {
                progVoltageSlewDown = value;
                OnPropertyChanged(nameof(ProgVoltageSlewDown));
            }
        }
        #endregion

        #region InputVoltageSlewDownWatermark
        public string InputVoltageSlewDownWatermark
        {
            get
            {
                return "Set slew rate down";
            }
        }
        #endregion

        #region InputCurrentSlewUp
        public string InputCurrentSlewUp
        {
            get
            {
                return inputCurrentSlewUp;
            }
            set
            {
                inputCurrentSlewUp = value;
                OnPropertyChanged(nameof(InputCurrentSlewUp));
            }
        }
        #endregion
        #region ProgCurrentSlewUp
        public string ProgCurrentSlewUp
        {
            get
            {
                return progCurrentSlewUp;
            }
            set
            {
                progCurrentSlewUp = value;
                OnPropertyChanged(nameof(ProgCurrentSlewUp));
            }
        }
        #endregion
        #region InputCurrentSlewUpWatermark
        public string InputCurrentSlewUpWatermark
        {
            get
            {
                return "Set slew rate up";
            }
        }
        #endregion
        #region InputCurrentSlewDown
        public string InputCurrentSlewDown
        {
            get
            {
                return inputCurrentSlewDown;
            }
            set
            {
                inputCurrentSlewDown = value;
                OnPropertyChanged(nameof(InputCurrentSlewDown));
            }
        }
        #endregion
        #region ProgCurrentSlewDown
        public string ProgCurrentSlewDown
        {
            get
            {
                return progCurrentSlewDown;
            }
            set
            {
                progCurrentSlewDown = value;
                OnPropertyChanged(nameof(ProgCurrentSlewDown));
            }
        }
        #endregion
        #region InputCurrentSlewDownWatermark
        public string InputCurrentSlewDownWatermark
        {
            get
            {
                return "Set slew rate down";
            }
        }
        #endregion

        #region SlewRateOffMode
        /// <summary>
        /// Setting one mode flag does not clear the others. The only code here that clears them is
        /// the default branch of UpdateSlewRateMode.
        /// </summary>
        public bool SlewRateOffMode
        {
            get
            {
                return slewRateOffMode;
            }
            set
            {
                slewRateOffMode = value;
                OnPropertyChanged(nameof(SlewRateOffMode));
            }
        }
        #endregion
        #region SlewRateVoltMode
        public bool SlewRateVoltMode
        {
            get
            {
                return slewRateVoltMode;
            }
            set
            {
                slewRateVoltMode = value;
                OnPropertyChanged(nameof(SlewRateVoltMode));
            }
        }
        #endregion
        #region SlewRateCurrMode
        public bool SlewRateCurrMode
        {
            get
            {
                return slewRateCurrMode;
            }
            set
            {
                slewRateCurrMode = value;
                OnPropertyChanged(nameof(SlewRateCurrMode));
            }
        }
        #endregion

        #region SlewRateModeEnabled
        /// <summary>
        /// Bound to enabling the mode controls. It is turned off before each mode request and back
        /// on when that request ends.
        /// </summary>
        public bool SlewRateModeEnabled
        {
            get
            {
                return slewRateModeEnabled;
            }
            set
            {
                slewRateModeEnabled = value;
                OnPropertyChanged(nameof(SlewRateModeEnabled));
            }
        }
        #endregion

        #region RelayCommand

        #region SetVoltageSlewUpCommand
        /// <summary>
        /// Created on first access and cached, so every binding gets the same command instance.
        /// </summary>
        public ICommand SetVoltageSlewUpCommand
        {
            get
            {
                if (setVoltageSlewUpCommand == null)
                {
                    setVoltageSlewUpCommand = new RelayCommand(SetVoltageSlewUpExecute);
                }

                return setVoltageSlewUpCommand;
            }
        }
        /// <summary>
        /// Sends the input text unparsed, with interactive message options, and routes the reply to
        /// the acceptance callback.
        /// </summary>
        private void SetVoltageSlewUpExecute(object a)
        {
            Programming.SetVOLTageSLEWUP(InputVoltageSlewUp, GetInteractiveMsgOptin((Answer) => IsSetVOLTageSLEWUPAccepted(Answer)));
        }

        /// <summary>
        /// Reads the value back only after an accepted set reply. A rejected reply, or any other
        /// message type, leaves ProgVoltageSlewUp showing the device's last reported value.
        /// </summary>
        private void IsSetVOLTageSLEWUPAccepted(IReceivedMessage Answer)
        {
            if (Answer is ReceivedSetMessage ValidationMessage)
            {
                if (ValidationMessage.IsCommandAccepted())
                {
                    Programming.QueryVOLTageSLEWUP(GetInteractiveMsgOptin(UpdateProgVoltageSlewUp));
                }
            }
        }
        #endregion
        #region SetVoltageSlewDownCommand
        /// <summary>
        /// Same set-then-read-back flow as the up command, applied to the down rate and
        /// ProgVoltageSlewDown.
        /// </summary>
        public ICommand SetVoltageSlewDownCommand
        {
            get
            {
                if (setVoltageSlewDownCommand == null)
                {
                    setVoltageSlewDownCommand = new RelayCommand(SetVoltageSlewDownExecute);
                }

                return setVoltageSlewDownCommand;
            }
        }
        private void SetVoltageSlewDownExecute(object a)
        {
            Programming.SetVOLTageSLEWDOWN(InputVoltageSlewDown, GetInteractiveMsgOptin((Answer) => IsSetVOLTageSLEWDOWNAccepted(Answer)));
        }

        private void IsSetVOLTageSLEWDOWNAccepted(IReceivedMessage Answer)
        {
            if (Answer is ReceivedSetMessage ValidationMessage)
            {
                if (ValidationMessage.IsCommandAccepted())
                {
                    Programming.QueryVOLTageSLEWDOWN(GetInteractiveMsgOptin(UpdateProgVoltageSlewDown));
                }
            }
        }
        #endregion

        #region SetCurrentSlewUpCommand
        /// <summary>
        /// Same set-then-read-back flow as the voltage commands, applied to the current up rate and
        /// ProgCurrentSlewUp.
        /// </summary>
        public ICommand SetCurrentSlewUpCommand
        {
            get
            {
                if (setCurrentSlewUpCommand == null)
                {
                    setCurrentSlewUpCommand = new RelayCommand(SetCurrentSlewUpExecute);
                }

                return setCurrentSlewUpCommand;
            }
        }
        private void SetCurrentSlewUpExecute(object a)
        {
            Programming.SetCURRentSLEWUP(InputCurrentSlewUp, GetInteractiveMsgOptin((Answer) => IsSetCURRentSLEWUPAccepted(Answer)));
        }

        private void IsSetCURRentSLEWUPAccepted(IReceivedMessage Answer)
        {
            if (Answer is ReceivedSetMessage ValidationMessage)
            {
                if (ValidationMessage.IsCommandAccepted())
                {
                    Programming.QueryCURRentSLEWUP(GetInteractiveMsgOptin(UpdateProgCurrentSlewUp));
                }
            }
        }

        /// <summary>
        /// Inclusive at both ends, so 0.0001 and 999.99 return true and 0 returns false.
        /// </summary>
        private bool IsCurrentSlewUpInAcceptedRange(double Value)
        {
            if (Value >= MinCurrentSlewUp && Value <= MaxCurrentSlewUp)
            {
                return true;
            }

            return false;
        }
        #endregion
        #region SetCurrentSlewDownCommand
        /// <summary>
        /// Same set-then-read-back flow, applied to the current down rate and ProgCurrentSlewDown.
        /// </summary>
        public ICommand SetCurrentSlewDownCommand
        {
            get
            {
                if (setCurrentSlewDownCommand == null)
                {
                    setCurrentSlewDownCommand = new RelayCommand(SetCurrentSlewDownExecute);
                }

                return setCurrentSlewDownCommand;
            }
        }
        private void SetCurrentSlewDownExecute(object a)
        {
            Programming.SetCURRentSLEWDOWN(InputCurrentSlewDown, GetInteractiveMsgOptin((Answer) => IsSetCURRentSLEWDOWNAccepted(Answer)));
        }

        private void IsSetCURRentSLEWDOWNAccepted(IReceivedMessage Answer)
        {
            if (Answer is ReceivedSetMessage ValidationMessage)
            {
                if (ValidationMessage.IsCommandAccepted())
                {
                    Programming.QueryCURRentSLEWDOWN(GetInteractiveMsgOptin(UpdateProgCurrentSlewDown));
                }
            }
        }

        private bool IsCurrentSlewDownInAcceptedRange(double Value)
        {
            if (Value >= MinCurrentSlewDown && Value <= MaxCurrentSlewDown)
            {
                return true;
            }

            return false;
        }
        #endregion

        #region Set Slew rate mode

        #region SlewRateOffModeChangedCommand
        /// <summary>
        /// The three mode commands are separate RelayCommands, one per mode, created lazily like
        /// the rate commands.
        /// </summary>
        public ICommand SlewRateOffModeChangedCommand
        {
            get
            {
                if (slewRateOffModeChangedCommand == null)
                {
                    slewRateOffModeChangedCommand = new RelayCommand(SlewRateOffModeChangedExecute);
                }

                return slewRateOffModeChangedCommand;
            }
        }
        /// <summary>
        /// Disables the mode controls, then sends the off text. Unlike the volt and curr paths, it
        /// neither clears the error queue first nor stores a retry value.
        /// </summary>
        private void SlewRateOffModeChangedExecute(object a)
        {
            SlewRateModeEnabled = false;
            Programming.SetSYSTemSLEW(SlewRateOffByTxt, GetInteractiveMsgOptin((Answer) => IsSetOffSYSTemSLEWAccepted(Answer)));
        }

        /// <summary>
        /// Any set reply, accepted or not, triggers a mode query so the flags follow the device.
        /// The controls are re-enabled for every reply, including null or non-set ones.
        /// </summary>
        private void IsSetOffSYSTemSLEWAccepted(IReceivedMessage Answer)
        {
            if (Answer is ReceivedSetMessage)
            {
                Programming.QuerySYSTemSLEW(GetInteractiveMsgOptin(UpdateSlewRateMode));
            }
            SlewRateModeEnabled = true;
        }
        #endregion
        #region SlewRateVoltModeChangedCommand
        public ICommand SlewRateVoltModeChangedCommand
        {
            get
            {
                if (slewRateVoltModeChangedCommand == null)
                {
                    slewRateVoltModeChangedCommand = new RelayCommand(SlewRateVoltModeChangedExecute);
                }

                return slewRateVoltModeChangedCommand;
            }
        }

        /// <summary>
        /// The text is stored in the field before sending because the send method, and any retry,
        /// reads it from there rather than taking an argument.
        /// </summary>
        private void SlewRateVoltModeChangedExecute(object a)
        {
            TempSlewRrateParameter = SlewRateVoltByTxt;
            SendSlewRateVoltage();
        }

        /// <summary>
        /// async void: the caller cannot await or catch failures. When the error queue cannot be
        /// cleared, nothing is sent and SlewRateModeEnabled is set back to true.
        /// </summary>
        private async void SendSlewRateVoltage()
        {
            // Stays false across the await. It is turned back on either by the else branch below
            // or by the reply callback.
            SlewRateModeEnabled = false;

            // The set is sent only when ClearSystemError completes with true.
            bool IsSystemErrorQueueEmpty = await ClearSystemError();

            if (IsSystemErrorQueueEmpty)
            {
                Programming.SetSYSTemSLEW(TempSlewRrateParameter, GetInteractiveMsgOptin((Answer) => IsSetVoltageSYSTemSLEWAccepted(Answer)));
            }
            else
            {
                SlewRateModeEnabled = true;
            }
        }

        /// <summary>
        /// A null reply skips the mode query. An accepted set clears TempSlewRrateParameter. A
        /// rejected set passes WhichAdvancedFunctionIsOn a delegate that reruns SendSlewRateVoltage
        /// with the stored text, tagged EAdvancedFunction.SlewRate. Any non-null reply is then
        /// followed by a mode query, and the controls are re-enabled at the end.
        /// </summary>
        private void IsSetVoltageSYSTemSLEWAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage ValidationMessage)
                {
                    if (ValidationMessage.IsCommandAccepted())
                    {
                        TempSlewRrateParameter = null;
                    }
                    else
                    {
                        WhichAdvancedFunctionIsOn(() => SendSlewRateVoltage(), EAdvancedFunction.SlewRate);
                    }
                }
                Programming.QuerySYSTemSLEW(GetInteractiveMsgOptin(UpdateSlewRateMode));
            }
            SlewRateModeEnabled = true;
        }
        #endregion
        #region SlewRateCurrModeChangedCommand

        public ICommand SlewRateCurrModeChangedCommand
        {
            get
            {
                if (slewRateCurrModeChangedCommand == null)
                {
                    slewRateCurrModeChangedCommand = new RelayCommand(SlewRateCurrModeChangedExecute);
                }

                return slewRateCurrModeChangedCommand;
            }
        }
        
        /// <summary>
        /// Same flow as the volt path, using the curr text. Both paths write
        /// TempSlewRrateParameter, so a retry resends whichever text was stored last.
        /// </summary>
        private void SlewRateCurrModeChangedExecute(object a)
        {
            TempSlewRrateParameter = SlewRateCurrByTxt;
            SedSlewRateCurrent();
        }

        /// <summary>
        /// Mirrors SendSlewRateVoltage. It is async void, awaits ClearSystemError first, and
        /// re-enables the controls if that returns false.
        /// </summary>
        private async void SedSlewRateCurrent()
        {
            SlewRateModeEnabled = false;

            bool IsSystemErrorQueueEmpty = await ClearSystemError();

            if (IsSystemErrorQueueEmpty)
            {
                Programming.SetSYSTemSLEW(TempSlewRrateParameter, GetInteractiveMsgOptin((Answer) => IsSetCurrentSYSTemSLEWAccepted(Answer)));
            }
            else
            {
                SlewRateModeEnabled = true;
            }
        }

        /// <summary>
        /// Handles replies exactly like IsSetVoltageSYSTemSLEWAccepted, except that the retry
        /// delegate reruns SedSlewRateCurrent.
        /// </summary>
        private void IsSetCurrentSYSTemSLEWAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage ValidationMessage)
                {
                    if (ValidationMessage.IsCommandAccepted())
                    {
                        TempSlewRrateParameter = null;
                    }
                    else
                    {
                        WhichAdvancedFunctionIsOn(() => SedSlewRateCurrent(), EAdvancedFunction.SlewRate);
                    }
                }
                Programming.QuerySYSTemSLEW(GetInteractiveMsgOptin(UpdateSlewRateMode));
            }
            SlewRateModeEnabled = true;
        }

        #endregion

        #endregion

        #endregion

        #endregion

        #region Methods

        #region Private Methods

        /// <summary>
        /// Runs from InitializeViewModel after the base initialization. It empties every field,
        /// enables the mode controls and opens the polling gate.
        /// </summary>
        private void InitialClass()
        {
            InitialInputs();
            SlewRateModeEnabled = true;
            HasAllQueriesReceived = true;
        }
        /// <summary>
        /// Empty Prog values do not parse as numbers, so after this reset the first numeric reply
        /// for each rate is always written by its UpdateProg method.
        /// </summary>
        private void InitialInputs()
        {
            InputVoltageSlewUp = string.Empty;
            ProgVoltageSlewUp = string.Empty;
            InputVoltageSlewDown = string.Empty;
            ProgVoltageSlewDown = string.Empty;
            InputCurrentSlewUp = string.Empty;
            ProgCurrentSlewUp = string.Empty;
            InputCurrentSlewDown = string.Empty;
            ProgCurrentSlewDown = string.Empty;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Used both by the set read-back and by the subclasses' polling. Non-query messages and
        /// non-numeric replies are ignored. The reply text is stored as received when it differs
        /// numerically from the shown value, or when the shown value is not a number. For example,
        /// shown "1.5" with reply "1.50" is left alone, while shown "" with reply "1.50" becomes
        /// "1.50".
        /// </summary>
        protected void UpdateProgVoltageSlewUp(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage QueryMessage)
            {
                var DataReceived = QueryMessage.GetAnswer();
                if (Double.TryParse(DataReceived, out double Value))
                {
                    if (Double.TryParse(ProgVoltageSlewUp, out double CurrentDeviceConfigurationValue))
                    {
                        if (Value != CurrentDeviceConfigurationValue)
                        {
                            ProgVoltageSlewUp = DataReceived;
                        }
                    }
                    else
                    {
                        ProgVoltageSlewUp = DataReceived;
                    }
                }
            }
        }

        /// <summary>
        /// Same rule as UpdateProgVoltageSlewUp, applied to ProgVoltageSlewDown.
        /// </summary>
        protected void UpdateProgVoltageSlewDown(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage QueryMessage)
            {
                var DataReceived = QueryMessage.GetAnswer();
                if (Double.TryParse(DataReceived, out double Value))
                {
                    if (Double.TryParse(ProgVoltageSlewDown, out double CurrentDeviceConfigurationValue))
                    {
                        if (Value != CurrentDeviceConfigurationValue)
                        {
                            ProgVoltageSlewDown = DataReceived;
                        }
                    }
                    else
                    {
                        ProgVoltageSlewDown = DataReceived;
                    }
                }
            }
        }

        /// <summary>
        /// Same rule as UpdateProgVoltageSlewUp, applied to ProgCurrentSlewUp.
        /// </summary>
        protected void UpdateProgCurrentSlewUp(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage QueryMessage)
            {
                var DataReceived = QueryMessage.GetAnswer();
                if (Double.TryParse(DataReceived, out double Value))
                {
                    if (Double.TryParse(ProgCurrentSlewUp, out double CurrentDeviceConfigurationValue))
                    {
                        if (Value != CurrentDeviceConfigurationValue)
                        {
                            ProgCurrentSlewUp = DataReceived;
                        }
                    }
                    else
                    {
                        ProgCurrentSlewUp = DataReceived;
                    }
                }
            }
        }
        /// <summary>
        /// Same rule as UpdateProgVoltageSlewUp, applied to ProgCurrentSlewDown.
        /// </summary>
        protected void UpdateProgCurrentSlewDown(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage QueryMessage)
            {
                var DataReceived = QueryMessage.GetAnswer();
                if (Double.TryParse(DataReceived, out double Value))
                {
                    if (Double.TryParse(ProgCurrentSlewDown, out double CurrentDeviceConfigurationValue))
                    {
                        if (Value != CurrentDeviceConfigurationValue)
                        {
                            ProgCurrentSlewDown = DataReceived;
                        }
                    }
                    else
                    {
                        ProgCurrentSlewDown = DataReceived;
                    }
                }
            }
        }
        /// <summary>
        /// The reply is lowercased and matched against both forms, so "VOLT" or "1" sets
        /// SlewRateVoltMode. A matching reply sets only its own flag, an unrecognised reply clears
        /// all three, and a null reply changes nothing. The polling gate is reopened for every
        /// message, query or not, whether it came from polling or from a mode command.
        /// </summary>
        protected void UpdateSlewRateMode(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage QueryMessage)
            {
                switch (QueryMessage.GetAnswer()?.ToLower())
                {
                    case null:
                        break;

                    case string a when a == SlewRateOffByTxt.ToLower() || a == SlewRateOffByInt:
                        SlewRateOffMode = true;
                        break;

                    case string a when a == SlewRateVoltByTxt.ToLower() || a == SlewRateVoltByInt:
                        SlewRateVoltMode = true;
                        break;

                    case string a when a == SlewRateCurrByTxt.ToLower() || a == SlewRateCurrByInt:
                        SlewRateCurrMode = true;
                        break;

                    default:
                        SlewRateOffMode = false;
                        SlewRateVoltMode = false;
                        SlewRateCurrMode = false;
                        break;
                }
            }
            HasAllQueriesReceived = true;
        }

        #endregion

        #endregion

        #region Override Methods
        /// <summary>
        /// Awaits the base initialization, then resets the fields and opens the polling gate, and
        /// finally registers Validation with the base.
        /// </summary>
        public override async System.Threading.Tasks.Task InitializeViewModel()
        {
            await base.InitializeViewModel();

            InitialClass();

            AddValidationDelegate(Validation);
        }
        #endregion
    }
}
