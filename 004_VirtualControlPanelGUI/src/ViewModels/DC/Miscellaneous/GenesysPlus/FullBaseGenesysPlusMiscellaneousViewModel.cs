/*
 * Backs a settings panel for a power-supply device: bindable properties and commands for display
 * state, flash and test, watchdog on/off and timeout, preload, PSINK, sense mode, boolean reply
 * format and factory reset. Most toggle commands disable their control, send the opposite of the
 * shown value, and when the device accepts the set they query it back, so the property changes
 * only from the device's answer. InitialClass resets the support flags and default visibilities,
 * then queries IDN. DetectFeaturesVersionSpecific uses that answer to show or hide the watchdog,
 * boolean and PSINK sections. PSINK goes through an extra probe that ends in HasErrorTest. The
 * validation delegate added in InitializeViewModel checks the typed watchdog timeout.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using FenleVik.CoreHelpers.UI;
using FenleVik.WindowsHelpers;
using VirtualControlPanel.CrossPlatform.Helpers;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.GUI.ViewModels.Base;
using VirtualControlPanel.GUI.ViewModels.DC.Base;
using VirtualControlPanel.Products.Enums;
using VirtualControlPanel.UserMessages;

namespace VirtualControlPanel.GUI.ViewModels.DC.Miscellaneous.GenesysPlus
{
    /// <summary>
    /// Abstract base holding the shared state and device round trips. It relies on the inherited
    /// Programming object, the message-option builders, On and Off, and the interface and language
    /// settings.
    /// </summary>
    internal abstract class FullBaseGenesysPlusMiscellaneousViewModel: BaseGenesysPlusMiscellaneousViewModel
    {
        /// <summary>
        /// HasErrorTest compares this text for exact equality with the error-queue answer. A reply
        /// that differs in spacing, case or quoting counts as an error.
        /// </summary>
        protected const string NoErrorMessageBySCPI = "0,\"No error\"";
        /// <summary>
        /// Passed as the argument to OnFactoryResetButton by the per-interface reset commands. The
        /// default reset passes null instead of any of these.
        /// </summary>
        private const string FactoryResetUSBParameter = "usb";
        private const string FactoryResetRS232Parameter = "rs232";
        private const string FactoryResetRS485Parameter = "rs485";
        private const string FactoryResetLANParameter = "lan";
        private const string FactoryResetOptionParameter = "opt";

        /// <summary>
        /// Sent as the SYSTem:SENSe argument and also matched, after lowercasing, when
        /// UpdateSenseMode reads the answer back.
        /// </summary>
        private const string SenseLocalParameter = "loc";
        private const string SenseRemoteParameter = "rem";

        /// <summary>
        /// Inclusive upper bound in Validation: 3600 passes, 3600.5 is rejected.
        /// </summary>
        private const double MaxWatchdogTimeout = 3600;

        /// <summary>
        /// Inclusive lower bound in Validation: 1 passes, 0.5 and 0 are rejected.
        /// </summary>
        private const double MinWatchdogTimeout = 1;

        /// <summary>
        /// Sent by BooleanModeChangedExecute and compared, after lowercasing, in
        /// UpdateBooleanState. A reply of "TEXT" therefore still selects text mode.
        /// </summary>
        private const string TextTitle = "text";
        private const string DigitTitle = "digit";

        //support flag
        protected bool? IsPSINKActive = null;
        /// <summary>
        /// Together with IsPSINKActive, these tri-state flags are null until detection decides
        /// support. True or false is written by DetectFeaturesVersionSpecific,
        /// UpdatePsinkStateHitTest and HasErrorTest, and InitialClass sets all three back to null.
        /// </summary>
        protected bool? IsWatchdogActive = null;
        protected bool? IsBoolActive = null;

        public FullBaseGenesysPlusMiscellaneousViewModel()
        {
        }

        /// <summary>
        /// Validation delegate registered in InitializeViewModel. It returns null when the named
        /// property is valid and a warning text otherwise, and only InputWatchdogTimeout is
        /// checked. Examples: "" is valid, "60" is valid, "5000" gives the range message ending "1
        /// ~ 3600", "abc" gives the numbers-only message.
        /// </summary>
        private string Validation(string columnName)
        {
            if (columnName == nameof(InputWatchdogTimeout))
            {
                // An empty or null entry is treated as valid, so clearing the box shows no
                // warning.
                if (string.IsNullOrEmpty(InputWatchdogTimeout))
                {
                    return null;
                }

                // double.TryParse follows the current culture. Decimal and thousands separators
                // are read per the user's locale before the inclusive 1 to 3600 range check.
                if (double.TryParse(InputWatchdogTimeout, out double value))
                {
                    if (value < MinWatchdogTimeout || value > MaxWatchdogTimeout)
                    {
                        return UserWarnings.InputMaxWatchdogTimeoutRange + MinWatchdogTimeout + " ~ " + MaxWatchdogTimeout;
                    }
                }
                else
                {
                    // Non-numeric text passes only if, lowercased, it equals MaxParameterPrefix or
                    // MinParameterPrefix while the language is SCPI. The same keyword under any
                    // other language gets the numbers-only message.
                    if ((InputWatchdogTimeout.ToLower() == MaxParameterPrefix || InputWatchdogTimeout.ToLower() == MinParameterPrefix) && Programming.GetLanguage() == ELanguage.SCPI)
                    {
                        return null;
                    }
                    return UserWarnings.NumbersOnlyMessage;
                }
            }
            return null;
        }

        private string temperature;
        /// <summary>
        /// Display text filled by UpdateTemperature, which keeps the device's own digits and
        /// appends the °C suffix.
        /// </summary>
        public string Temperature
        {
            get => temperature;
            set
            {
                temperature = value;
                OnPropertyChanged(nameof(Temperature));
            }
        }

        private Visibility preloadVisibility;
        public Visibility PreloadVisibility
        {
            get => preloadVisibility;
            set
            {
                preloadVisibility = value;
                OnPropertyChanged(nameof(PreloadVisibility));
            }
        }
        
        private Visibility psinkVisibility;
        public Visibility PsinkVisibility
        {
            get => psinkVisibility;
            set
            {
                psinkVisibility = value;
                OnPropertyChanged(nameof(PsinkVisibility));
            }
        }

        private Visibility senseVisibility;
        public Visibility SenseVisibility
        {
            get => senseVisibility;
            set
            {
                senseVisibility = value;
                OnPropertyChanged(nameof(SenseVisibility));
            }
        }

        private Visibility factoryResetParameterVisibility;
        public Visibility FactoryResetParameterVisibility
        {
            get => factoryResetParameterVisibility;
            set
            {
                factoryResetParameterVisibility = value;
                OnPropertyChanged(nameof(FactoryResetParameterVisibility));
            }
        }

        private Visibility watchdogVisibility;
        public Visibility WatchdogVisibility
        {
            get => watchdogVisibility;
            set
            {
                watchdogVisibility = value;
                OnPropertyChanged(nameof(WatchdogVisibility));
            }
        }

        private Visibility displySettingVisibility;
        public Visibility DisplySettingVisibility
        {
            get => displySettingVisibility;
            set
            {
                displySettingVisibility = value;
                OnPropertyChanged(nameof(DisplySettingVisibility));
            }
        }
        
        private Visibility displyTestVisibility;
        public Visibility DisplyTestVisibility
        {
            get => displyTestVisibility;
            set
            {
                displyTestVisibility = value;
                OnPropertyChanged(nameof(DisplyTestVisibility));
            }
        }

        private Visibility temperatureVisibility;
        public Visibility TemperatureVisibility
        {
            get => temperatureVisibility;
            set
            {
                temperatureVisibility = value;
                OnPropertyChanged(nameof(TemperatureVisibility));
            }
        }

        /// <summary>
        /// Shared enable flag for both sense radio options. It is cleared while a sense set is
        /// pending and restored in IsSetSYSTemSENSeAccepted.
        /// </summary>
        private bool senseModeEnabled;
        public bool SenseModeEnabled
        {
            get => senseModeEnabled;
            set
            {
                senseModeEnabled = value;
                OnPropertyChanged(nameof(SenseModeEnabled));
            }
        }

        private bool senseLocalMode;

        /// <summary>
        /// Local and remote are separate flags. UpdateSenseMode sets only the matched one to true
        /// and clears both only when the answer matches neither.
        /// </summary>
        public bool SenseLocalMode
        {
            get => senseLocalMode;
            set
            {
                senseLocalMode = value;
                OnPropertyChanged(nameof(SenseLocalMode));
            }
        }

        private bool senseRemoteMode;
        public bool SenseRemoteMode
        {
            get => senseRemoteMode;
            set
            {
                senseRemoteMode = value;
                OnPropertyChanged(nameof(SenseRemoteMode));
            }
        }
 
        private bool displyStateEnabled;

        /// <summary>
        /// Enable flag for the display on/off control. It is false from the moment a set is sent
        /// until its accept handler runs.
        /// </summary>
        public bool DisplyStateEnabled
        {
            get => displyStateEnabled;
            set
            {
                displyStateEnabled = value;
                OnPropertyChanged(nameof(DisplyStateEnabled));
            }
        }

        private bool displyState;
        public bool DisplyState
        {
            get => displyState;
            set
            {
                displyState = value;
                OnPropertyChanged(nameof(DisplyState));
            }
        }
        private bool displyFlashEnabled;

        public bool DisplyFlashEnabled
        {
            get => displyFlashEnabled;
            set
            {
                displyFlashEnabled = value;
                OnPropertyChanged(nameof(DisplyFlashEnabled));
            }
        }

        private bool displyFlash;
        public bool DisplyFlash
        {
            get => displyFlash;
            set
            {
                displyFlash = value;
                OnPropertyChanged(nameof(DisplyFlash));
            }
        }

        private bool watchdogState;
        public bool WatchdogState
        {
            get => watchdogState;
            set
            {
                watchdogState = value;
                OnPropertyChanged(nameof(WatchdogState));
            }
        }
        private bool watchdogStateEnabled;

        /// <summary>
        /// Cleared by WatchdogStateExecute and restored by IsSetSYSTemWATCHdogAccepted, whatever
        /// the answer.
        /// </summary>
        public bool WatchdogStateEnabled
        {
            get => watchdogStateEnabled;
            set
            {
                watchdogStateEnabled = value;
                OnPropertyChanged(nameof(WatchdogStateEnabled));
            }
        }

        private string inputWatchdogTimeout;
        /// <summary>
        /// Raw text the user types. It is validated by Validation and sent unchanged by
        /// WatchdogTimeoutExecute, and is never overwritten by device answers.
        /// </summary>
        public string InputWatchdogTimeout
        {
            get => inputWatchdogTimeout;
            set
            {
                inputWatchdogTimeout = value;
                OnPropertyChanged(nameof(InputWatchdogTimeout));
            }
        }

        private string progWatchdogTimeout;
        /// <summary>
        /// Timeout as read back from the device by UpdateWatchdogTimeout, kept apart from the
        /// user's input text.
        /// </summary>
        public string ProgWatchdogTimeout
        {
            get => progWatchdogTimeout;
            set
            {
                progWatchdogTimeout = value;
                OnPropertyChanged(nameof(ProgWatchdogTimeout));
            }
        }
        public string InputWatchdogTimeoutWatermark => "Set watchdog timeout";

        private bool preloadState;
        public bool PreloadState
        {
            get => preloadState;
            set
            {
                preloadState = value;
                OnPropertyChanged(nameof(PreloadState));
            }
        }
        
        private bool preloadStateEnabled;
        public bool PreloadStateEnabled
        {
            get => preloadStateEnabled;
            set
            {
                preloadStateEnabled = value;
                OnPropertyChanged(nameof(PreloadStateEnabled));
            }
        }

        private bool psinkState;
        public bool PsinkState
        {
            get => psinkState;
            set
            {
                psinkState = value;
                OnPropertyChanged(nameof(PsinkState));
            }
        }

        private bool psinkStateEnabled;
        /// <summary>
        /// Cleared by PsinkStateExecute and set back to true only in UpdatePsinkState or
        /// UpdatePsinkStateHitTest, both reached through a query answer.
        /// </summary>
        public bool PsinkStateEnabled
        {
            get => psinkStateEnabled;
            set
            {
                psinkStateEnabled = value;
                OnPropertyChanged(nameof(PsinkStateEnabled));
            }
        }

        private bool boolaeanTextMode;
        /// <summary>
        /// Text and digit are separate flags. UpdateBooleanState sets the matched one to true and
        /// never clears the other.
        /// </summary>
        public bool BoolaeanTextMode
        {
            get => boolaeanTextMode;
            set
            {
                boolaeanTextMode = value;
                OnPropertyChanged(nameof(BoolaeanTextMode));
            }
        }
        private bool boolaeanDigitMode;
        public bool BoolaeanDigitMode
        {
            get => boolaeanDigitMode;
            set
            {
                boolaeanDigitMode = value;
                OnPropertyChanged(nameof(BoolaeanDigitMode));
            }
        }
        private bool booleanModeEnabled;
        /// <summary>
        /// Cleared by BooleanModeChangedExecute and restored only in UpdateBooleanState.
        /// </summary>
        public bool BooleanModeEnabled
        {
            get => booleanModeEnabled;
            set
            {
                booleanModeEnabled = value;
                OnPropertyChanged(nameof(BooleanModeEnabled));
            }
        }
        private Visibility booleanVisibility;
        public Visibility BooleanVisibility
        {
            get => booleanVisibility;
            set
            {
                booleanVisibility = value;
                OnPropertyChanged(nameof(BooleanVisibility));
            }
        }

        private ICommand displyStateCommand;
        /// <summary>
        /// Created lazily on first get and cached, so every binding receives the same command
        /// instance.
        /// </summary>
        public ICommand DisplyStateCommand
        {
            get
            {
                if (displyStateCommand == null)
                {
                    displyStateCommand = new RelayCommand(DisplyStateExecute);
                }
                return displyStateCommand;
            }
        }
        /// <summary>
        /// Sends the opposite of the current DisplyState: false sends "1", true sends "0".
        /// DisplyState itself is not changed here and is updated only when the follow-up query
        /// answers.
        /// </summary>
        private void DisplyStateExecute(object a)
        {
            // The option carrying the accept handler is built before the control is disabled. The
            // handler is what turns it back on.
            MessageOptions option = GetInteractiveMsgOptin(IsSetDISPlaySTATeAccepted);
            DisplyStateEnabled = false;
            if (!DisplyState)
            {
                Programming.SetDISPlaySTATe("1", option);
            }
            else
            {
                Programming.SetDISPlaySTATe("0", option);
            }
        }
        /// <summary>
        /// Handler for the display-state set. Only an accepted ReceivedSetMessage triggers the
        /// read-back query. A null, rejected or other-typed answer skips it, but the control is
        /// re-enabled in every case.
        /// </summary>
        private void IsSetDISPlaySTATeAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage temp)
                {
                    if (temp.IsCommandAccepted())
                    {
                        Programming.QueryDISPlaySTATe(GetInteractiveMsgOptin(UpdateDisplyState));
                    }
                    else
                    {

                    }
                }
            }
            // Runs on every path, so a rejected or missing answer cannot leave the control stuck
            // disabled.
            DisplyStateEnabled = true;
        }

        private ICommand displayTestOffCommand;
        public ICommand DisplayTestOffCommand
        {
            get
            {
                if (displayTestOffCommand == null)
                {
                    displayTestOffCommand = new RelayCommand(DisplayTestOffExecute);
                }
                return displayTestOffCommand;
            }
        }
        /// <summary>
        /// Display test is sent without any reply handler, so no property reflects the test state.
        /// </summary>
        private void DisplayTestOffExecute(object a)
        {
            Programming.SetDISPlayTEST("0",GetInteractiveMsgOptin());
        }
        private ICommand displayTestOnCommand;
        public ICommand DisplayTestOnCommand
        {
            get
            {
                if (displayTestOnCommand == null)
                {
                    displayTestOnCommand = new RelayCommand(DisplayTestOnExecute);
                }
                return displayTestOnCommand;
            }
        }
        private void DisplayTestOnExecute(object a)
        {
            Programming.SetDISPlayTEST("1", GetInteractiveMsgOptin());
        }

        private ICommand displyFlashCommand;
        public ICommand DisplyFlashCommand
        {
            get
            {
                if (displyFlashCommand == null)
                {
                    displyFlashCommand = new RelayCommand(DisplyFlashExecute);
                }
                return displyFlashCommand;
            }
        }
        /// <summary>
        /// Same toggle pattern as display state: the opposite of DisplyFlash is sent, and the flag
        /// changes only after the read-back query.
        /// </summary>
        private void DisplyFlashExecute(object a)
        {
            MessageOptions option = GetInteractiveMsgOptin(IsSetDISPlayFLAShAccepted);
            DisplyFlashEnabled = false;
            if (!DisplyFlash)
            {
                Programming.SetDISPlayFLASh("1", option);
            }
            else
            {
                Programming.SetDISPlayFLASh("0", option);
            }
        }
        /// <summary>
        /// Re-enables the flash control on every path, and queries the flash state only when the
        /// set was accepted.
        /// </summary>
        private void IsSetDISPlayFLAShAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage temp)
                {
                    if (temp.IsCommandAccepted())
                    {
                        Programming.QueryDISPlayFLASh(GetInteractiveMsgOptin(UpdateDisplyFlash));
                    }
                    else
                    {
                    }
                }
            }
            DisplyFlashEnabled = true;
        }

        private ICommand watchdogStateCommand;
        public ICommand WatchdogStateCommand
        {
            get
            {
                if (watchdogStateCommand == null)
                {
                    watchdogStateCommand = new RelayCommand(WatchdogStateExecute);
                }
                return watchdogStateCommand;
            }
        }

        /// <summary>
        /// Toggles the watchdog: WatchdogState false sends "1", true sends "0". The read-back
        /// happens in IsSetSYSTemWATCHdogAccepted.
        /// </summary>
        private void WatchdogStateExecute(object a)
        {
            MessageOptions option = GetInteractiveMsgOptin(IsSetSYSTemWATCHdogAccepted);
            WatchdogStateEnabled = false;
            if (!WatchdogState)
            {
                Programming.SetSYSTemWATCHdog("1", option);
            }
            else
            {
                Programming.SetSYSTemWATCHdog("0", option);
            }
        }
        /// <summary>
        /// On acceptance it queries the watchdog state into UpdateWatchdogState.
        /// WatchdogStateEnabled is restored regardless of the answer.
        /// </summary>
        private void IsSetSYSTemWATCHdogAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage temp)
                {
                    if (temp.IsCommandAccepted())
                    {
                        Programming.QuerySYSTemWATCHdog(GetInteractiveMsgOptin(UpdateWatchdogState));
                    }
                    else
                    {
                    }
                }
            }
            WatchdogStateEnabled = true;
        }

        private ICommand watchdogTimeoutCommand;
        public ICommand WatchdogTimeoutCommand
        {
            get
            {
                if (watchdogTimeoutCommand == null)
                {
                    watchdogTimeoutCommand = new RelayCommand(WatchdogTimeoutExecute);
                }
                return watchdogTimeoutCommand;
            }
        }

        /// <summary>
        /// Sends the input text as typed, such as "60" or a max/min keyword. No enable flag is
        /// touched around this round trip.
        /// </summary>
        private void WatchdogTimeoutExecute(object a)
        {
            Programming.SetSYSTemWATCHdogTIMe(InputWatchdogTimeout, GetInteractiveMsgOptin(IsSetSYSTemWATCHdogTIMeAccepted));
        }

        /// <summary>
        /// An accepted set is followed by a timeout query whose answer UpdateWatchdogTimeout writes
        /// to ProgWatchdogTimeout. Any other answer leaves the displayed timeout as it was.
        /// </summary>
        private void IsSetSYSTemWATCHdogTIMeAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage temp)
                {
                    if (temp.IsCommandAccepted())
                    {
                        Programming.QuerySYSTemWATCHdogTIMe(GetInteractiveMsgOptin(UpdateWatchdogTimeout));
                    }
                    else
                    {
                    }
                }
            }
        }

        private ICommand preloadStateCommand;
        public ICommand PreloadStateCommand
        {
            get
            {
                if (preloadStateCommand == null)
                {
                    preloadStateCommand = new RelayCommand(PreloadStateExecute);
                }
                return preloadStateCommand;
            }
        }

        /// <summary>
        /// Preload toggle: PreloadState false sends "1", true sends "0", with the control disabled
        /// until IsSetSYSTemPRELoadAccepted runs.
        /// </summary>
        private void PreloadStateExecute(object a)
        {
            MessageOptions option = GetInteractiveMsgOptin(IsSetSYSTemPRELoadAccepted);
            PreloadStateEnabled = false;
            if (!PreloadState)
            {
                Programming.SetSYSTemPRELoad("1", option);
            }
            else
            {
                Programming.SetSYSTemPRELoad("0", option);
            }
        }
        /// <summary>
        /// Queries preload back only after an accepted set. PreloadStateEnabled returns to true on
        /// all paths.
        /// </summary>
        private void IsSetSYSTemPRELoadAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage temp)
                {
                    if (temp.IsCommandAccepted())
                    {
                        Programming.QuerySYSTemPRELoad(GetInteractiveMsgOptin(UpdatePreloadState));
                    }
                }
            }
            PreloadStateEnabled = true;
        }

        private ICommand factoryResetDefaultCommand;
        public ICommand FactoryResetDefaultCommand
        {
            get
            {
                if (factoryResetDefaultCommand == null)
                {
                    factoryResetDefaultCommand = new RelayCommand(FactoryResetDefaultExecute);
                }
                return factoryResetDefaultCommand;
            }
        }
        /// <summary>
        /// Default reset passes null rather than an interface keyword to OnFactoryResetButton.
        /// </summary>
        private void FactoryResetDefaultExecute(object a)
        {
            OnFactoryResetButton(null);
        }

        private ICommand factoryResetByUSBCommand;
        public ICommand FactoryResetByUSBCommand
        {
            get
            {
                if (factoryResetByUSBCommand == null)
                {
                    factoryResetByUSBCommand = new RelayCommand(FactoryResetByUSBExecute);
                }
                return factoryResetByUSBCommand;
            }
        }
        /// <summary>
        /// Each per-interface reset command differs only in the keyword constant it hands to
        /// OnFactoryResetButton.
        /// </summary>
        private void FactoryResetByUSBExecute(object a)
        {
            OnFactoryResetButton(FactoryResetUSBParameter);
        }

        private ICommand factoryResetByRS232Command;
        public ICommand FactoryResetByRS232Command
        {
            get
            {
                if (factoryResetByRS232Command == null)
                {
                    factoryResetByRS232Command = new RelayCommand(FactoryResetByRS232Execute);
                }
                return factoryResetByRS232Command;
            }
        }
        private void FactoryResetByRS232Execute(object a)
        {
            OnFactoryResetButton(FactoryResetRS232Parameter);
        }

        private ICommand factoryResetByRS485Command;
        public ICommand FactoryResetByRS485Command
        {
            get
            {
                if (factoryResetByRS485Command == null)
                {
                    factoryResetByRS485Command = new RelayCommand(FactoryResetByRS485Execute);
                }
                return factoryResetByRS485Command;
            }
        }
        private void FactoryResetByRS485Execute(object a)
        {
            OnFactoryResetButton(FactoryResetRS485Parameter);
        }

        private ICommand factoryResetByLANCommand;
        public ICommand FactoryResetByLANCommand
        {
            get
            {
                if (factoryResetByLANCommand == null)
                {
                    factoryResetByLANCommand = new RelayCommand(FactoryResetByLANExecute);
                }
                return factoryResetByLANCommand;
            }
        }
        private void FactoryResetByLANExecute(object a)
        {
            OnFactoryResetButton(FactoryResetLANParameter);
        }

        private ICommand factoryResetByOptionCommand;
        public ICommand FactoryResetByOptionCommand
        {
            get
            {
                if (factoryResetByOptionCommand == null)
                {
                    factoryResetByOptionCommand = new RelayCommand(FactoryResetByOptionExecute);
                }
                return factoryResetByOptionCommand;
            }
        }
        private void FactoryResetByOptionExecute(object a)
        {
            OnFactoryResetButton(FactoryResetOptionParameter);
        }

        private ICommand senseRemoteModeChangedCommand;
        public ICommand SenseRemoteModeChangedCommand
        {
            get
            {
                if (senseRemoteModeChangedCommand == null)
                {
                    senseRemoteModeChangedCommand = new RelayCommand(SenseRemoteModeChangedExecute);
                }
                return senseRemoteModeChangedCommand;
            }
        }
        /// <summary>
        /// Acts only when SenseRemoteMode is already true. If the command fires while the flag is
        /// false, nothing is sent and SenseModeEnabled is left unchanged.
        /// </summary>
        private void SenseRemoteModeChangedExecute(object a)
        {
            if (SenseRemoteMode)
            {
                SenseModeEnabled = false;
                Programming.SetSYSTemSENSe(SenseRemoteParameter, GetInteractiveMsgOptin(IsSetSYSTemSENSeAccepted));
            }
        }

        private ICommand senseLocalModeChangedCommand;
        public ICommand SenseLocalModeChangedCommand
        {
            get
            {
                if (senseLocalModeChangedCommand == null)
                {
                    senseLocalModeChangedCommand = new RelayCommand(SenseLocalModeChangedExecute);
                }
                return senseLocalModeChangedCommand;
            }
        }
        /// <summary>
        /// Mirror of the remote handler: it sends the local keyword only when SenseLocalMode is
        /// true, and disables both sense options until the answer arrives.
        /// </summary>
        private void SenseLocalModeChangedExecute(object a)
        {
            if (SenseLocalMode)
            {
                SenseModeEnabled = false;
                Programming.SetSYSTemSENSe(SenseLocalParameter, GetInteractiveMsgOptin(IsSetSYSTemSENSeAccepted));
            }
        }
        /// <summary>
        /// Shared by both sense commands. On acceptance it reads the mode back through
        /// UpdateSenseMode, and SenseModeEnabled is restored whatever the answer.
        /// </summary>
        private void IsSetSYSTemSENSeAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage temp)
                {
                    if (temp.IsCommandAccepted())
                    {
                        Programming.QuerySYSTemSENSe(GetInteractiveMsgOptin(UpdateSenseMode));
                    }
                }
            }
            SenseModeEnabled = true;
        }

        private ICommand booleanModeChangedCommand;
        public ICommand BooleanModeChangedCommand
        {
            get
            {
                if (booleanModeChangedCommand == null)
                {
                    booleanModeChangedCommand = new RelayCommand(BooleanModeChangedExecute);
                }
                return booleanModeChangedCommand;
            }
        }
        /// <summary>
        /// Text mode wins if both flags are true. If neither is true, nothing is sent and
        /// BooleanModeEnabled stays false.
        /// </summary>
        private void BooleanModeChangedExecute(object a)
        {
            MessageOptions option = GetInteractiveMsgOptin(IsSetSYSTemBOOLAccepted);
            BooleanModeEnabled = false;

            if (BoolaeanTextMode)
            {
                Programming.SetSYSTemBOOL(TextTitle, option);
            }
            else if (BoolaeanDigitMode)
            {
                Programming.SetSYSTemBOOL(DigitTitle, option);
            }
        }
        /// <summary>
        /// This handler does not re-enable the control. BooleanModeEnabled returns to true only
        /// through UpdateBooleanState, which runs after an accepted set's query.
        /// </summary>
        private void IsSetSYSTemBOOLAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage temp)
                {
                    if (temp.IsCommandAccepted())
                    {
                        Programming.QuerySYSTemBOOL(GetInteractiveMsgOptin(UpdateBooleanState));
                    }
                    else
                    {
                    }
                }
            }
        }

        private ICommand psinkStateCommand;
        public ICommand PsinkStateCommand
        {
            get
            {
                if (psinkStateCommand == null)
                {
                    psinkStateCommand = new RelayCommand(PsinkStateExecute);
                }
                return psinkStateCommand;
            }
        }

        /// <summary>
        /// Unlike the other toggles, this one sends the On/Off values rather than "1"/"0":
        /// PsinkState false sends On, true sends Off.
        /// </summary>
        private void PsinkStateExecute(object a)
        {
            MessageOptions option = GetInteractiveMsgOptin(IsSetSYSTemPSINk);
            PsinkStateEnabled = false;

            if (PsinkState == false)
            {
                Programming.SetSYSTemPSINk(On, option);
            }
            else if (PsinkState == true)
            {
                Programming.SetSYSTemPSINk(Off, option);
            }
        }
        /// <summary>
        /// Queries PSINK back after an accepted set. The enable flag is restored inside
        /// UpdatePsinkState, not here, so a rejected set leaves PsinkStateEnabled false.
        /// </summary>
        private void IsSetSYSTemPSINk(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage temp)
                {
                    if (temp.IsCommandAccepted())
                    {
                        Programming.QuerySYSTemPSINk(GetInteractiveMsgOptin(UpdatePsinkState));
                    }
                    else
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Last step of the PSINK probe, handling the answer to the error query sent after the
        /// trial set. An accepted reply equal to NoErrorMessageBySCPI shows PSINK and marks it
        /// active. Any other accepted reply, or a rejected query, hides it and marks it inactive. A
        /// null or non-query answer changes nothing, so IsPSINKActive can stay null.
        /// </summary>
        private void HasErrorTest(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedQueryMessage temp)
                {
                    if (temp.IsCommandAccepted())
                    {
                        string ans = temp.GetAnswer();
                        // Exact match only: "0,\"No error\"" shows the section, while
                        // "-113,\"Undefined header\"" hides it.
                        if(ans == NoErrorMessageBySCPI)
                        {
                            PsinkVisibility = Visibility.Visible;
                            IsPSINKActive = true;
                        }
                        else
                        {
                            PsinkVisibility = Visibility.Collapsed;
                            IsPSINKActive = false;
                        }
                    }
                    else
                    {
                        PsinkVisibility = Visibility.Collapsed;
                        IsPSINKActive = false;
                    }
                }
            }
        }

        /// <summary>
        /// Only numeric answers update the text, and the original string is kept rather than the
        /// parsed value. "35.2" becomes "35.2°C", while a non-numeric or null answer leaves the
        /// previous text.
        /// </summary>
        protected void UpdateTemperature(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage temp)
            {
                String output = temp.GetAnswer();
                if (output != null)
                {
                    Double outputValue;
                    if (Double.TryParse(output, out outputValue))
                    {
                        Temperature = output + "°C";
                    }
                }
            }
        }

        /// <summary>
        /// Lowercases the answer and maps "1" or On to true and "0" or Off to false. Any other
        /// reply leaves WatchdogState unchanged.
        /// </summary>
        protected void UpdateWatchdogState(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage temp)
            {
                String output = temp.GetAnswer();
                if (output != null)
                {
                    output = output.ToLower();
                    if (output == "1" || output == On)
                    {
                        WatchdogState = true;
                    }
                    else if (output == "0" || output == Off)
                    {
                        WatchdogState = false;
                    }
                }
            }
        }

        /// <summary>
        /// Only whole numbers are accepted, and re-formatting normalizes them. "+060" parses with
        /// Int32.TryParse's default integer style and is shown as "60", while "60.5" fails and the
        /// old value stays.
        /// </summary>
        protected void UpdateWatchdogTimeout(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage temp)
            {
                String output = temp.GetAnswer();
                if (output != null)
                {
                    Int32 outputValue;
                    if (Int32.TryParse(output, out outputValue))
                    {
                        ProgWatchdogTimeout = outputValue.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Same "1"/On versus "0"/Off mapping as the watchdog read-back, applied to PreloadState.
        /// </summary>
        protected void UpdatePreloadState(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage temp)
            {
                String output = temp.GetAnswer();
                if (output != null)
                {
                    output = output.ToLower();
                    if (output == "1" || output == On)
                    {
                        PreloadState = true;
                    }
                    else if (output == "0" || output == Off)
                    {
                        PreloadState = false;
                    }
                }
            }
        }

        /// <summary>
        /// Updates PsinkState from the query answer. PsinkStateEnabled is set back to true even
        /// when the answer is missing or unrecognized, which ends the disable started in
        /// PsinkStateExecute.
        /// </summary>
        protected void UpdatePsinkState(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage temp)
            {
                String output = temp.GetAnswer();
                if (output != null)
                {
                    output = output.ToLower();
                    if (output == "1" || output == On)
                    {
                        PsinkState = true;
                    }
                    else if (output == "0" || output == Off)
                    {
                        PsinkState = false;
                    }
                }
            }
            PsinkStateEnabled = true;
        }

        /// <summary>
        /// Handles the PSINK state query sent during feature detection. If the device reports it
        /// on, PSINK is shown and marked active at once. If it reports off, a trial set-off and an
        /// error query are sent, and HasErrorTest decides visibility from the error answer. Any
        /// other reply leaves visibility unchanged.
        /// </summary>
        protected void UpdatePsinkStateHitTest(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage temp)
            {
                String output = temp.GetAnswer();
                if (output != null)
                {
                    output = output.ToLower();
                    if (output == "1" ||output == On)
                    {
                        PsinkVisibility = Visibility.Visible;
                        IsPSINKActive = true;
                    }
                    else if (output == "0" ||output == Off)
                    {
                        // The set message is built only to take its content, which
                        // GetSetTerminalMessage wraps. Neither the set nor its wrapper carries a
                        // reply handler.
                        ISendMessage setFalseMsg = Programming.GetSetSYSTemPSINkMessage(Off, GetNonInteractiveMsgOptin());
                        ISendMessage setFalseTermications = Programming.GetSetTerminalMessage(setFalseMsg.GetContent(),GetNonInteractiveMsgOptin());

                        // Only the wrapped error query carries a handler, HasErrorTest, so the
                        // error answer is the single result this probe acts on.
                        ISendMessage queryMsg = Programming.GetQuerySYSTemERRorMessage(GetNonInteractiveMsgOptin());
                        ISendMessage queryTermications = Programming.GetQueryTerminalMessage(queryMsg.GetContent(), GetNonInteractiveMsgOptin(HasErrorTest));

                        // The list puts the set first and the error query second, so the query
                        // reads the error state left by the trial set.
                        Programming.SendMultiManualMessages(new List<ISendMessage> { setFalseTermications, queryTermications });
                    }
                }
            }
            // Re-enables the PSINK control once the probe answer has been handled, whatever it
            // contained.
            PsinkStateEnabled = true;
        }

        /// <summary>
        /// Maps "1"/On to true and "0"/Off to false for DisplyState. Other answers leave it
        /// unchanged.
        /// </summary>
        protected void UpdateDisplyState(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage temp)
            {
                String output = temp.GetAnswer();
                if (output != null)
                {
                    output = output.ToLower();
                    if (output == "1" || output == On)
                    {
                        DisplyState = true;
                    }
                    else if (output == "0" || output == Off)
                    {
                        DisplyState = false;
                    }
                }
            }
        }

        /// <summary>
        /// Same mapping as display state, applied to DisplyFlash.
        /// </summary>
        protected void UpdateDisplyFlash(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage temp)
            {
                String output = temp.GetAnswer();
                if (output != null)
                {
                    output = output.ToLower();
                    if (output == "1" || output == On)
                    {
                        DisplyFlash = true;
                    }
                    else if (output == "0" || output == Off)
                    {
                        DisplyFlash = false;
                    }
                }
            }
        }

        /// <summary>
        /// Accepts the keyword, digit or On/Off forms after lowercasing: "LOC", "0" or Off select
        /// local, and "REM", "1" or On select remote. Any other non-null answer clears both flags,
        /// while a null answer changes nothing.
        /// </summary>
        protected void UpdateSenseMode(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage temp)
            {
                String output = temp.GetAnswer();
                if (output != null)
                {
                    output = output.ToLower();
                    if (output == SenseLocalParameter || output == "0" || output == Off)
                    {
                        SenseLocalMode = true;
                    }
                    else if (output == SenseRemoteParameter || output == "1" || output == On)
                    {
                        SenseRemoteMode = true;
                    }
                    else
                    {
                        SenseLocalMode = false;
                        SenseRemoteMode = false;
                    }

                }
            }
        }

        /// <summary>
        /// Selects text or digit mode from the lowercased answer. BooleanModeEnabled is set back to
        /// true on every path, including a null or unrecognized answer.
        /// </summary>
        protected void UpdateBooleanState(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage temp)
            {
                String output = temp.GetAnswer();
                if (output != null)
                {
                    output = output.ToLower();
                    if (output == TextTitle)
                    {
                        BoolaeanTextMode = true;
                    }
                    else if (output == DigitTitle)
                    {
                        BoolaeanDigitMode = true;
                    }
                }
            }
            BooleanModeEnabled = true;
        }

        /// <summary>
        /// Handler for the IDN query sent by InitialClass. A null or empty answer changes nothing,
        /// leaving all three support flags null. Watchdog support is decided directly from the
        /// answer, and PSINK support only starts a state probe.
        /// </summary>
        private void DetectFeaturesVersionSpecific(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage temp)
            {
                String output = temp.GetAnswer();
                if (!string.IsNullOrEmpty(output))
                {
                    if (FeatureSupportedResolver.IsWatchdogSupported(output))
                    {
                        WatchdogVisibility = Visibility.Visible;
                        IsWatchdogActive = true;
                    }
                    else
                    {
                        WatchdogVisibility = Visibility.Collapsed;
                        IsWatchdogActive = false;
                    }

                    // A positive resolver result does not show PSINK by itself. The state query
                    // leads to UpdatePsinkStateHitTest, and possibly HasErrorTest, which set
                    // IsPSINKActive.
                    if (FeatureSupportedResolver.IsPSINKSupported(output))
                    {
                        Programming.QuerySYSTemPSINk(GetNonInteractiveMsgOptin(UpdatePsinkStateHitTest));
                    }
                    else
                    {
                        PsinkVisibility = Visibility.Collapsed;
                        IsPSINKActive = false;
                    }

                    // Boolean format is shown only when the resolver accepts the IDN answer and
                    // the current interface is neither USB nor LAN.
                    if (FeatureSupportedResolver.IsBoolSupported(output) && Interface != EInterface.USB && Interface != EInterface.LAN)
                    {
                        BooleanVisibility = Visibility.Visible;
                        IsBoolActive = true;
                    }
                    else
                    {
                        BooleanVisibility = Visibility.Collapsed;
                        IsBoolActive = false;
                    }
                }
            }
        }

        /// <summary>
        /// Awaits a yes/no dialog that warns before a LAN reset, and passes back the dialog's
        /// result.
        /// </summary>
        protected async Task<bool> HasUserConfirmLANReset()
        {
            return await NotifyDialogMessageYesNo(UserDialogMessages.NotifyUserBeforeLANReset, UserDialogMessages.AskLANResetContinue);
        }

        /// <summary>
        /// Runs the base initialisation first, then resets this panel to its defaults before
        /// detection. The support flags go back to null, and the PSINK and boolean sections start
        /// collapsed until detection shows them. WatchdogVisibility is not reset here, so it keeps
        /// its last value until the IDN answer arrives.
        /// </summary>
        protected override void InitialClass(bool ConnectionState)
        {
            base.InitialClass(ConnectionState);

            IsPSINKActive = null;
            IsWatchdogActive = null;
            IsBoolActive = null;

            FactoryResetParameterVisibility = Visibility.Visible;
            DisplySettingVisibility = Visibility.Visible;
            DisplyTestVisibility = Visibility.Visible;
            TemperatureVisibility = Visibility.Visible;
            SenseVisibility = Visibility.Visible;
            PreloadVisibility = Visibility.Visible;
            BooleanVisibility = Visibility.Collapsed;
            PsinkVisibility = Visibility.Collapsed;

            // Every toggle's enable flag follows the connection state, so all of them start
            // disabled when disconnected.
            DisplyStateEnabled = ConnectionState;
            WatchdogStateEnabled = ConnectionState;
            BooleanModeEnabled = ConnectionState;
            PreloadStateEnabled = ConnectionState;
            PsinkStateEnabled = ConnectionState;
            DisplyFlashEnabled = ConnectionState;
            SenseModeEnabled = ConnectionState;
            // Sent last, so the detection answer is applied after the defaults above. The IDN
            // query is sent whether or not ConnectionState is true.
            Programming.QueryIDN(GetInteractiveMsgOptin(DetectFeaturesVersionSpecific));
        }

        /// <summary>
        /// Validation is registered after the base initialisation has finished.
        /// </summary>
        public override async Task InitializeViewModel()
        {
            await base.InitializeViewModel();
            AddValidationDelegate(Validation);
        }
    }
}
