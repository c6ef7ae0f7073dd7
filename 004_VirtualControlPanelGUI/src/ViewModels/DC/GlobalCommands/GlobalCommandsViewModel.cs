using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Linq;
using FenleVik.WindowsHelpers;

using VirtualControlPanel.GUI.ViewModels.DC.Base;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.Products.Enums;
using VirtualControlPanel.UserMessages;
using VirtualControlPanel.GUI.ViewModels.Base;
using VirtualControlPanel.Products.Interfaces;
using VirtualControlPanel.CrossPlatform.Helpers;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;

namespace VirtualControlPanel.GUI.ViewModels.DC.GlobalCommands
{
    class GlobalCommandsViewModel : BaseDCViewModel
    {

        #region Private Consts

        private const string Name = "Global Commands";
        private const string Cell1Parameter = "1";
        private const string Cell2Parameter = "2";
        private const string Cell3Parameter = "3";
        private const string Cell4Parameter = "4";
        private string CoupleAllParameter = "ALL";

        #endregion Private Consts

        #region Private Properties
        /// <summary>
        /// Store the device address readed from query
        /// </summary>
        private int? CurrentAddress = null;
        #endregion Private Properties

        #region Private Attributes
        /// <summary>
        /// Holds the Input Voltage entered by the user
        /// </summary>
        private string inputVoltage = null;

        /// <summary>
        /// Holds the Input Current entered by the user
        /// </summary>
        public string inputCurrent = null;

        /// <summary>
        /// Save command enabled
        /// </summary>
        private bool saveEnabled;

        /// <summary>
        /// Restore command enabled
        /// </summary>
        private bool restoreEnabled;

        /// <summary>
        /// Save command enable for multiple command
        /// </summary>
        private Visibility saveMultipleVisibility;

        /// <summary>
        /// Restore command enable for multiple command
        /// </summary>
        private Visibility restoreMultipleVisibility;

        /// <summary>
        /// Save command enable for single command
        /// </summary>
        private Visibility saveVisibility;

        /// <summary>
        /// Restore command enable for single command
        /// </summary>
        private Visibility restoreVisibility;

        /// <summary>
        /// RST command enabled
        /// </summary>
        private bool rSTEnabled;


        #endregion Private Attributes

        #region Command Delegates

        /// <summary>
        /// Holds the command for setvoltage.
        /// </summary>
        private ICommand setVoltageCommand;

        /// <summary>
        /// Holds the command for setcurrent.
        /// </summary>
        private ICommand setCurrentCommand;

        /// <summary>
        /// Holds the command for OutputON StateChanged.
        /// </summary>
        private ICommand outputOnStateChangedCommand;

        /// <summary>
        /// Holds the command for OutputOFF StateChanged.
        /// </summary>
        private ICommand outputOffStateChangedCommand;

        /// <summary>
        /// Holds the command for Reset.
        /// </summary>
        private ICommand resetDeviceCommand;

        /// <summary>
        /// Holds the command for Save.
        /// </summary>
        private ICommand saveCommand;

        /// <summary>
        /// Holds the command for Restore.
        /// </summary>
        private ICommand restoreCommand;

        /// <summary>
        /// Holds the command for Save1.
        /// </summary>
        private ICommand save1Command;

        /// <summary>
        /// Holds the command for Save2.
        /// </summary>
        private ICommand save2Command;

        /// <summary>
        /// Holds the command for Save3.
        /// </summary>
        private ICommand save3Command;

        /// <summary>
        /// Holds the command for Save4.
        /// </summary>
        private ICommand save4Command;

        /// <summary>
        /// Holds the command for Restore1.
        /// </summary>
        private ICommand restore1Command;

        /// <summary>
        /// Holds the command for Restore2.
        /// </summary>
        private ICommand restore2Command;

        /// <summary>
        /// Holds the command for Restore3.
        /// </summary>
        private ICommand restore3Command;

        /// <summary>
        /// Holds the command for Restore4.
        /// </summary>
        private ICommand restore4Command;
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the system view.
        /// </summary>
        public GlobalCommandsViewModel() : base()
        {
            this.TabName = Name;
        }

        #endregion Constructor

        #region Private Functions
        /// <summary>
        /// Validate the private attribute associated with columnName
        /// </summary>
        /// <param name="columnName"></param>
        /// <returns></returns>
        private string Validation(string columnName)
        {
            // Returns an error text for the named bound property, or null if it is valid. An empty
            // or null input counts as valid here. Negative numbers are rejected. The MAX and MIN
            // keywords, in any letter case, are accepted only when the SCPI language is active;
            // any other non-numeric text is rejected. For example, "5.2" passes, "-1" gives the
            // positive-only warning, and "max" passes under SCPI but gives the numbers-only
            // warning otherwise.
            if (columnName == "InputVoltage")
            {
                if (string.IsNullOrEmpty(InputVoltage))
                {
                    return null;
                }
                // double.TryParse uses the current culture, so the decimal separator accepted here
                // depends on the system settings.
                if (double.TryParse(InputVoltage, out double validatedVoltage))
                {
                    if (validatedVoltage < 0)
                    {
                        return UserWarnings.PositiveNumbersOnlyMessage;
                    }
                }
                else
                    if ((InputVoltage?.ToLower() == MaxParameterPrefix || InputVoltage?.ToLower() == MinParameterPrefix) && Programming.GetLanguage() == ELanguage.SCPI)
                {
                    return null;
                }
                else
                {
                    return UserWarnings.NumbersOnlyMessage;
                }
            }
            else if (columnName == "InputCurrent")
            {
                if (string.IsNullOrEmpty(InputCurrent))
                {
                    return null;
                }
                if (double.TryParse(InputCurrent, out double validatedCurrent))
                {
                    if (validatedCurrent < 0)
                    {
                        return UserWarnings.PositiveNumbersOnlyMessage;
                    }
                }
                else
                    if ((InputCurrent?.ToLower() == MaxParameterPrefix || InputCurrent?.ToLower() == MinParameterPrefix) && Programming.GetLanguage() == ELanguage.SCPI)
                {
                    return null;
                }
                else
                {
                    return UserWarnings.NumbersOnlyMessage;
                }
            }
            // Any property other than the two inputs is never validated and always reports no
            // error.
            return null;
        }

        #endregion Private Functions

        #region public properties

        /// <summary>
        /// Holds the input of the voltage.
        /// </summary>
        public string InputVoltage
        {
            get => inputVoltage;
            set
            {
                inputVoltage = value;
                OnPropertyChanged(nameof(InputVoltage));
            }
        }

        /// <summary>
        /// Holds the watermark of the voltage.
        /// </summary>
        public string InputVoltageWatermark
        {
            get
            {
                return "Set voltage";
            }
        }

        /// <summary>
        /// Holds the input of the current.
        /// </summary>
        public string InputCurrent
        {
            get => inputCurrent;
            set
            {
                inputCurrent = value;
                OnPropertyChanged(nameof(InputCurrent));
            }
        }

        /// <summary>
        /// Holds the watermark of the current.
        /// </summary>
        public string InputCurrentWatermark
        {
            get
            {
                return "Set current";
            }
        }


        /// <summary>
        /// Holds state of save command.
        /// </summary>
        public bool SaveEnabled
        {
            get => saveEnabled;
            set
            {
                saveEnabled = value;
                OnPropertyChanged(nameof(SaveEnabled));
            }
        }


        /// <summary>
        /// Holds state of restore command.
        /// </summary>
        public bool RestoreEnabled
        {
            get => restoreEnabled;
            set
            {
                restoreEnabled = value;
                OnPropertyChanged(nameof(RestoreEnabled));
            }
        }

        /// <summary>
        /// Holds state of save command element.
        /// </summary>
        public Visibility SaveMultipleVisibility
        {
            get => saveMultipleVisibility;
            set
            {
                saveMultipleVisibility = value;
                OnPropertyChanged(nameof(SaveMultipleVisibility));
            }
        }

        /// <summary>
        /// Holds state of restore command element.
        /// </summary>
        public Visibility RestoreMultipleVisibility
        {
            get => restoreMultipleVisibility;
            set
            {
                restoreMultipleVisibility = value;
                OnPropertyChanged(nameof(RestoreMultipleVisibility));
            }
        }

        /// <summary>
        /// Holds state of save command for single command elements.
        /// </summary>
        public Visibility SaveVisibility
        {
            get => saveVisibility;
            set
            {
                saveVisibility = value;
                OnPropertyChanged(nameof(SaveVisibility));
            }
        }

        /// <summary>
        /// Holds state of restore command for single command elements.
        /// </summary>
        public Visibility RestoreVisibility
        {
            get => restoreVisibility;
            set
            {
                restoreVisibility = value;
                OnPropertyChanged(nameof(RestoreVisibility));
            }
        }

        /// <summary>
        /// Holds state of RST command.
        /// </summary>
        public bool RSTEnabled
        {
            get => rSTEnabled;
            set
            {
                rSTEnabled = value;
                OnPropertyChanged(nameof(RSTEnabled));
            }
        }

        #endregion

        #region public commands

        /// <summary>
        /// Gets set voltage command bound button.
        /// </summary>
        /// <value>
        /// The set command.
        /// </value>
        public ICommand SetVoltageCommand
        {
            get
            {
                if (setVoltageCommand == null)
                {
                    setVoltageCommand = new RelayCommand(p => this.SetVoltageExecute(p));
                }

                return setVoltageCommand;
            }
        }

        /// <summary>
        /// Send message when the button set is selected
        /// </summary>
        /// <param name="a">Parameter of the button can be null.</param>
        private void SetVoltageExecute(object a)
        {

            // The raw text is passed on as typed. Validation only shows an error on the input; it
            // does not block this send.
            this.Programming.SetGLOBalVOLTage(InputVoltage, GetInteractiveMsgOptin(IsSetVOLTageAccepted));
        }

        /// <summary>
        /// Processing received message from the device.
        /// </summary>
        /// <param name="Answer">Received message form device.</param>
        private void IsSetVOLTageAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage message)
                {
                    if (message.IsCommandAccepted())
                    {
                    }
                    else
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Gets set current command bound button.
        /// </summary>
        /// <value>
        /// The set command.
        /// </value>
        public ICommand SetCurrentCommand
        {
            get
            {
                if (setCurrentCommand == null)
                {
                    setCurrentCommand = new RelayCommand(p => this.SetCurrentExecute(p));
                }

                return setCurrentCommand;
            }
        }

        /// <summary>
        /// Prepare set current message to send.
        /// </summary>
        /// <param name="a">Parameter of the button can be null.</param>
        private void SetCurrentExecute(object a)
        {
            // Like the voltage command, this sends the input text without checking it against the
            // validation result.
            this.Programming.SetGLOBalCURRent(InputCurrent, GetInteractiveMsgOptin(IsSetCURRentAccepted));
        }

        /// <summary>
        /// Processing received message from the device.
        /// </summary>
        /// <param name="Answer">Received message from device.</param>
        private void IsSetCURRentAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage message)
                {
                    if (message.IsCommandAccepted())
                    {
                    }
                    else
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Gets output on state changed command bound button.
        /// </summary>
        /// <value>
        /// The output on state changed command.
        /// </value>
        public ICommand OutputOnStateChangedCommand
        {
            get
            {
                if (outputOnStateChangedCommand == null)
                {
                    outputOnStateChangedCommand = new RelayCommand(p => this.OutputOnStateChangedExecute(p));
                }

                return outputOnStateChangedCommand;
            }
        }

        /// <summary>
        /// Prepare output message to send.
        /// </summary>
        /// <param name="a">Parameter of the button can be null.</param>
        private void OutputOnStateChangedExecute(object a)
        {
            // "1" turns the output on for all units, and "0" in the off command turns it off. Both
            // share the same callback.
            this.Programming.SetGLOBalOUTPut("1", GetInteractiveMsgOptin(IsSetOUTPutAccepted));
        }

        /// <summary>
        /// Gets output off state changed command bound button.
        /// </summary>
        /// <value>
        /// The output off state changed command.
        /// </value>
        public ICommand OutputOffStateChangedCommand
        {
            get
            {
                if (outputOffStateChangedCommand == null)
                {
                    outputOffStateChangedCommand = new RelayCommand(p => this.OutputOfStateChangedExecute(p));
                }

                return outputOffStateChangedCommand;
            }
        }

        /// <summary>
        /// Prepare output message to send.
        /// </summary>
        /// <param name="a">Parameter of the button can be null.</param>
        private void OutputOfStateChangedExecute(object a)
        {
            this.Programming.SetGLOBalOUTPut("0", GetInteractiveMsgOptin(IsSetOUTPutAccepted));
        }
        /// <summary>
        /// Processing received message from the device.
        /// </summary>
        /// <param name="Answer">Received message from device.</param>
        private void IsSetOUTPutAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage message)
                {
                    if (message.IsCommandAccepted())
                    {
                    }
                    else
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Gets reset command bound button.
        /// </summary>
        /// <value>
        /// The reset device command.
        /// </value>
        public ICommand ResetDeviceCommand
        {
            get
            {
                if (resetDeviceCommand == null)
                {
                    resetDeviceCommand = new RelayCommand(p => this.ResetDeviceExecute(p));
                }

                return resetDeviceCommand;
            }
        }

        /// <summary>
        /// Asks the user to confirm, then picks one of three reset paths. XG over EtherCAT checks
        /// firmware first. Genesys with SCPI couples all units through an address query. Any other
        /// device sends a plain global RST. RST and background queries are switched off first so
        /// nothing is polled during the reset. The async void handler is needed because ICommand
        /// execution cannot be awaited.
        /// </summary>
        private async void ResetDeviceExecute(object _)
        {
            if (await NotifyDialogMessageYesNo(UserWarnings.UserRequestResetTitle, UserWarnings.UserRequestGlobalGeneralReset))
            {
                RSTEnabled = false;
                BackgroundQueriesEnable(false);
                if (Product.GetSeries() == ESeries.GenesysPlusDC &&
                    Interface == EInterface.EtherCAT)
                {
                    // The firmware reply decides whether a direct global RST is enough or the
                    // couple-and-select sequence is needed.
                    Programming.QuerySYSTemFIRMware(GetInteractiveMsgOptin(FirmwareVersionCallback));
                }
                else
                if (Product.GetSeries() == ESeries.Genesys && Programming.GetLanguage() == ELanguage.SCPI)
                {
                    Programming.QueryINSTrumentNSELect(GetInteractiveMsgOptin(QueryINSTrumentNSELectCallback));
                }
                else
                {
                    // On this path the reset is sent without a callback, and success is reported
                    // right away. It does not wait for any answer from the device.
                    Programming.SetGLOBalRST(GetInteractiveMsgOptin());
                    BackgroundQueriesEnable(true);
                    NotifyResetResult(true);
                    RSTEnabled = true;
                }
            }

        }

        /// <summary>
        /// Updates UI according to the query result
        /// </summary>
        /// <param name="Answer">Received message form device.</param>
        private void FirmwareVersionCallback(IReceivedMessage Answer)
        {
            // If the reply has firmware text that supports the Modbus daisy-chain reset, a global
            // RST is sent directly. Otherwise it falls back to the address query path. A null
            // answer or a reply that is not a query message reports a failed reset and
            // re-enables the RST button and background queries.
            if (Answer is ReceivedQueryMessage message)
            {
                var firmware = message.GetAnswer();
                if (firmware != null)
                {
                    if (FeatureSupportedResolver.IsModbusResetSupportedDaisyChain(firmware))
                    {
                        // Background queries and the RST button are enabled again in this branch.
                        Programming.SetGLOBalRST(GetInteractiveMsgOptin());
                        BackgroundQueriesEnable(true);
                        NotifyResetResult(true);
                        RSTEnabled = true;
                    }
                    else
                    {
                        Programming.QueryINSTrumentNSELect(GetInteractiveMsgOptin(QueryINSTrumentNSELectCallback));
                    }
                }
                else
                {
                    NotifyResetResult(false);
                    BackgroundQueriesEnable(true);
                    RSTEnabled = true;
                }
            }
            else
            {
                NotifyResetResult(false);
                BackgroundQueriesEnable(true);
                RSTEnabled = true;
            }
        }

        /// <summary>
        /// Send global reset to all unit connected.
        /// </summary>
        /// <param name="Answer">Received message form device.</param>
        private void QueryINSTrumentNSELectCallback(IReceivedMessage Answer)
        {
            // Runs only after an INSTrument:NSELect query, either directly for Genesys with SCPI
            // or after the firmware check on XG over EtherCAT. The reply must parse as an integer
            // unit address, or the reset is reported as failed and nothing is sent. Background
            // queries and the RST button are re-enabled on every path through here, including a
            // reply that is not a query message.
            if(Answer is ReceivedQueryMessage message)
            {
                string auxStringAddres = message.GetAnswer();

                if (int.TryParse(auxStringAddres, out int auxIntAddress))
                {
                    // The address is kept so the selection can be put back after the reset.
                    // CurrentAddress is cleared once it has been resent.
                    CurrentAddress = auxIntAddress;

                    // The couple-all message is built first and then sent as a raw terminal
                    // message. This lets its own post delay be copied into the options, so the
                    // units have that time to couple before the next command goes out.
                    var sendMsg = Programming.GetSetINSTrumentCOUPleMessage(CoupleAllParameter, GetInteractiveMsgOptin());
                    MessageOptions messageOptions = GetInteractiveMsgOptin();
                    messageOptions.PostDelay = sendMsg.GetPostDelay();
                    Programming.SetTerminalMessage(sendMsg.GetContent(), messageOptions);

                    // 927LSPT-102381 Cant trigger turn off DCLoad that operate in constant CC mode
                    if (Product.GetSeries() == ESeries.Genesys
                        && Programming.GetLanguage() == ELanguage.SCPI)
                    {
                        // Only for Genesys with SCPI, continuous initiate is turned off before the
                        // reset. The fixed 1000 ms post delay gives the units a second to settle
                        // before RST is sent.
                        sendMsg = Programming.GetSetINITIateCONTinuousMessage(Off, GetInteractiveMsgOptin());
                        messageOptions = GetInteractiveMsgOptin();
                        messageOptions.PostDelay = 1000;
                        Programming.SetTerminalMessage(sendMsg.GetContent(), messageOptions);
                    }
                    // The order matters: couple all, then reset, then restore the selected
                    // address. If the address is restored earlier, the reset reaches only one
                    // unit; if it is never restored, later commands go to whatever unit is
                    // selected after RST.
                    Programming.SetGLOBalRST(GetInteractiveMsgOptin());
                    Programming.SetINSTrumentNSELect(CurrentAddress.ToString(), GetInteractiveMsgOptin());
                    CurrentAddress = null;
                    NotifyResetResult(true);
                }
                else
                {
                    NotifyResetResult(false);
                }
            }
            BackgroundQueriesEnable(true);
            RSTEnabled = true;
        }
        #region save command
        /// <summary>
        /// Gets save command bound button.
        /// </summary>
        /// <value>
        /// The save command.
        /// </value>
        public ICommand SaveCommand
        {
            get
            {
                if (saveCommand == null)
                {
                    saveCommand = new RelayCommand(p => this.SaveExecute(p));
                }

                return saveCommand;
            }
        }

        /// <summary>
        /// Prepare save message to send.
        /// </summary>
        /// <param name="a">Parameter of the button can be null.</param>
        private void SaveExecute(object a)
        {
            // Save stays disabled until IsSetSAVAccepted runs. If that callback never fires, the
            // button remains off.
            SaveEnabled = false;
            // Passing null sends the save without a slot number. The slot commands below pass "1"
            // to "4" instead.
            Programming.SetGLOBalSAV(null, GetInteractiveMsgOptin(IsSetSAVAccepted));
        }
        #endregion save command

        #region restore command

        /// <summary>
        /// Gets restore command bound button.
        /// </summary>
        /// <value>
        /// The restore command.
        /// </value>
        public ICommand RestoreCommand
        {
            get
            {
                if (restoreCommand == null)
                {
                    restoreCommand = new RelayCommand(p => this.RestoreExecute(p));
                }

                return restoreCommand;
            }
        }

        /// <summary>
        /// Prepare restore message to send.
        /// </summary>
        /// <param name="a">Parameter of the button can be null.</param>
        private void RestoreExecute(object a)
        {
            RestoreEnabled = false;
            // Passing null sends the recall without a slot number, in the same way as the save
            // above.
            Programming.SetGLOBalRCL(null, GetInteractiveMsgOptin(IsSetRCLAccepted));
        }

        #endregion restore command

        #region save command slot 1
        /// <summary>
        /// Gets save command bound button.
        /// </summary>
        /// <value>
        /// The save command.
        /// </value>
        public ICommand Save1Command
        {
            get
            {
                if (save1Command == null)
                {
                    save1Command = new RelayCommand(p => this.Save1Execute(p));
                }

                return save1Command;
            }
        }

        /// <summary>
        /// Prepare save message to send.
        /// </summary>
        /// <param name="a">Parameter of the button can be null.</param>
        private void Save1Execute(object a)
        {
            SaveEnabled = false;
            Programming.SetGLOBalSAV(Cell1Parameter, GetInteractiveMsgOptin(IsSetSAVAccepted));
        }

        #endregion save command slot 1

        #region save command slot 2

        /// <summary>
        /// Gets save command bound button.
        /// </summary>
        /// <value>
        /// The save command.
        /// </value>
        public ICommand Save2Command
        {
            get
            {
                if (save2Command == null)
                {
                    save2Command = new RelayCommand(p => this.Save2Execute(p));
                }

                return save2Command;
            }
        }

        /// <summary>
        /// Prepare save message to send.
        /// </summary>
        /// <param name="a">Parameter of the button can be null.</param>
        private void Save2Execute(object a)
        {
            SaveEnabled = false;
            Programming.SetGLOBalSAV(Cell2Parameter, GetInteractiveMsgOptin(IsSetSAVAccepted));
        }

        #endregion save command slot 2

        #region save command slot 3
        /// <summary>
        /// Gets save command bound button.
        /// </summary>
        /// <value>
        /// The save command.
        /// </value>
        public ICommand Save3Command
        {
            get
            {
                if (save3Command == null)
                {
                    save3Command = new RelayCommand(p => this.Save3Execute(p));
                }

                return save3Command;
            }
        }

        /// <summary>
        /// Prepare save message to send.
        /// </summary>
        /// <param name="a">Parameter of the button can be null.</param>
        private void Save3Execute(object a)
        {
            SaveEnabled = false;
            Programming.SetGLOBalSAV(Cell3Parameter, GetInteractiveMsgOptin(IsSetSAVAccepted));
        }

        #endregion save command slot 3

        #region save command slot 4
        /// <summary>
        /// Gets save command bound button.
        /// </summary>
        /// <value>
        /// The save command.
        /// </value>
        public ICommand Save4Command
        {
            get
            {
                if (save4Command == null)
                {
                    save4Command = new RelayCommand(p => this.Save4Execute(p));
                }

                return save4Command;
            }
        }

        /// <summary>
        /// Prepare save message to send.
        /// </summary>
        /// <param name="a">Parameter of the button can be null.</param>
        private void Save4Execute(object a)
        {
            SaveEnabled = false;
            Programming.SetGLOBalSAV(Cell4Parameter, GetInteractiveMsgOptin(IsSetSAVAccepted));
        }

        #endregion save command slot 4

        #region restore command slot 1

        /// <summary>
        /// Gets restore command bound button.
        /// </summary>
        /// <value>
        /// The restore command.
        /// </value>
        public ICommand Restore1Command
        {
            get
            {
                if (restore1Command == null)
                {
                    restore1Command = new RelayCommand(p => this.Restore1Execute(p));
                }

                return restore1Command;
            }
        }

        /// <summary>
        /// Prepare restore message to send.
        /// </summary>
        /// <param name="a">Parameter of the button can be null.</param>
        private void Restore1Execute(object a)
        {
            RestoreEnabled = false;
            Programming.SetGLOBalRCL(Cell1Parameter, GetInteractiveMsgOptin(IsSetRCLAccepted));
        }

        #endregion restore command slot 1

        #region restore command slot 2

        /// <summary>
        /// Gets restore command bound button.
        /// </summary>
        /// <value>
        /// The restore command.
        /// </value>
        public ICommand Restore2Command
        {
            get
            {
                if (restore2Command == null)
                {
                    restore2Command = new RelayCommand(p => this.Restore2Execute(p));
                }

                return restore2Command;
            }
        }

        /// <summary>
        /// Prepare restore message to send.
        /// </summary>
        /// <param name="a">Parameter of the button can be null.</param>
        private void Restore2Execute(object a)
        {
            RestoreEnabled = false;
            Programming.SetGLOBalRCL(Cell2Parameter, GetInteractiveMsgOptin(IsSetRCLAccepted));
        }

        #endregion restore command slot 2

        #region restore command slot 3

        /// <summary>
        /// Gets restore command bound button.
        /// </summary>
        /// <value>
        /// The restore command.
        /// </value>
        public ICommand Restore3Command
        {
            get
            {
                if (restore3Command == null)
                {
                    restore3Command = new RelayCommand(p => this.Restore3Execute(p));
                }

                return restore3Command;
            }
        }

        /// <summary>
        /// Prepare restore message to send.
        /// </summary>
        /// <param name="a">Parameter of the button can be null.</param>
        private void Restore3Execute(object a)
        {
            RestoreEnabled = false;
            Programming.SetGLOBalRCL(Cell3Parameter, GetInteractiveMsgOptin(IsSetRCLAccepted));
        }

        #endregion restore command slot 3

        #region restore command slot 4
        /// <summary>
        /// Gets restore command bound button.
        /// </summary>
        /// <value>
        /// The restore command.
        /// </value>
        public ICommand Restore4Command
        {
            get
            {
                if (restore4Command == null)
                {
                    restore4Command = new RelayCommand(p => this.Restore4Execute(p));
                }

                return restore4Command;
            }
        }

        /// <summary>
        /// Prepare restore message to send.
        /// </summary>
        /// <param name="a">Parameter of the button can be null.</param>
        private void Restore4Execute(object a)
        {
            RestoreEnabled = false;
            Programming.SetGLOBalRCL(Cell4Parameter, GetInteractiveMsgOptin(IsSetRCLAccepted));
        }

        #endregion restore command slot 4
        /// <summary>
        /// Processing received message from the device.
        /// </summary>
        /// <param name="Answer">Received message from device.</param>
        private void IsSetSAVAccepted(IReceivedMessage Answer)
        {

            // The message is shown, and Save is turned back on, whatever the answer holds, even a
            // rejection. The text only says the save was sent, not that it was accepted.
            NotifyMessage(UserDialogMessages.SaveTitle, UserDialogMessages.GlobalSaveSentMessage);
            SaveEnabled = true;
        }

        /// <summary>
        /// Processing received message from the device.
        /// </summary>
        /// <param name="Answer">Received message from device.</param>
        private void IsSetRCLAccepted(IReceivedMessage Answer)
        {
            // As with save, the user is told the recall was sent and Restore is turned back on no
            // matter what the answer says.
            NotifyMessage(UserDialogMessages.RestoreTitle, UserDialogMessages.GlobalRestoreSentMessage);
            RestoreEnabled = true;
        }

        /// <summary>
        /// Show the result of the reset command
        /// </summary>
        /// <param name="IsSucceeded">Command ACK</param>
        private void NotifyResetResult(bool IsSucceeded)
        {
            // Shows either the success or the failure text under the common reset title.
            string Message;
            if (IsSucceeded)
            {
                Message = UserDialogMessages.ResetSucceededMessage;
            }
            else
            {
                Message = UserDialogMessages.ResetFailedMessage;
            }

            NotifyMessage(UserDialogMessages.ResetTitle, Message);

        }


        /// <summary>
        /// Configure the class
        /// </summary>
        /// <param name="ConnectionState">is connected?</param>
        protected virtual void InitialClass(bool ConnectionState)
        {
            // Genesys series shows the single save and restore controls, and the others show the
            // four-slot controls. Exactly one of each pair is visible at a time.
            if (Product.GetSeries() == ESeries.Genesys)
            {
                this.SaveVisibility = Visibility.Visible;
                this.RestoreVisibility = Visibility.Visible;

                this.SaveMultipleVisibility = Visibility.Collapsed;
                this.RestoreMultipleVisibility = Visibility.Collapsed;
            }
            else
            {
                this.SaveMultipleVisibility = Visibility.Visible;
                this.RestoreMultipleVisibility = Visibility.Visible;

                this.SaveVisibility = Visibility.Collapsed;
                this.RestoreVisibility = Visibility.Collapsed;
            }

            // All three buttons follow the connection state. They are also switched off while a
            // command is in progress and turned back on by that command's callback.
            this.RestoreEnabled = ConnectionState;
            this.SaveEnabled = ConnectionState;
            this.RSTEnabled = ConnectionState;
        }

        /// <summary>
        /// Override base class. Executes custom code after initial View::UserControl_Loaded.
        /// </summary>
        /// <returns>Task</returns>
        public override async Task InitializeViewModel()
        {
            // The validation delegate is added after the base setup. InitialClass is called with
            // true, so the buttons always start enabled after loading.
            await base.InitializeViewModel();
            this.AddValidationDelegate(this.Validation);
            InitialClass(true);
            // Clears any address left from a reset that was interrupted before it could be
            // restored.
            this.CurrentAddress = null;
        }

        #endregion public commands
    }

}
