namespace VirtualControlPanel.GUI.ViewModels.MultiModel
{
    using System;
    using System.Windows;
    using System.Windows.Input;

    using FenleVik.CoreHelpers.UI;
    using FenleVik.WindowsHelpers;

    using VirtualControlPanel.CrossPlatform.Models.DeviceTable;
    using VirtualControlPanel.DeviceAccess;
    using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
    using VirtualControlPanel.DeviceAccess.PublicMessages;
    using VirtualControlPanel.GUI.ViewModels.MultiModel;
    using VirtualControlPanel.Products.Enums;

    /// <summary>
    /// ExtendedBaseUnitViewModel abstract class
    /// </summary>
    internal abstract class ExtendedBaseUnitViewModel : BaseDCUnitViewModel
    {
        /// <summary>
        /// The analog signals volatge shift bits
        /// </summary>
        private const int AnalogSignalsVolatgeShiftBits = 12;

        /// <summary>
        /// The analog signals current shift bits
        /// </summary>
        private const int AnalogSignalsCurrentShiftBits = 13;

        /// <summary>
        /// Indicates whether the <see cref="ExtendedBaseUnitViewModel"/> relay is one or not
        /// </summary>
        private bool relay1;

        /// <summary>
        /// Indicates whether the <see cref="ExtendedBaseUnitViewModel"/> relay1 is Enable or not
        /// </summary>
        private bool relay1Enable;

        /// <summary>
        /// Indicates whether the <see cref="ExtendedBaseUnitViewModel"/> relay2 or not
        /// </summary>
        private bool relay2;

        /// <summary>
        /// Indicates whether the <see cref="ExtendedBaseUnitViewModel"/> relay2 is enable or not
        /// </summary>
        private bool relay2Enable;

        /// <summary>
        /// Indicates whether the <see cref="ExtendedBaseUnitViewModel"/> ILC or not
        /// </summary>
        private bool iLC;

        /// <summary>
        /// Indicates whether the <see cref="ExtendedBaseUnitViewModel"/> ILC is enable or not
        /// </summary>
        private bool iLCEnable;

        /// <summary>
        /// Set from the unit's status bits in UpdateLOCStatus; always the opposite of REM after a
        /// successful parse there.
        /// </summary>
        private bool lOC;

        /// <summary>
        /// Set together with LOC; true when either auto-remote bit is set in the status value.
        /// </summary>
        private bool rEM;

        /// <summary>
        /// The analog signal remote visibility
        /// </summary>
        private Visibility analogSignalRemoteVisibility;

        /// <summary>
        /// The relay1 command
        /// </summary>
        private ICommand relay1Command;

        /// <summary>
        /// The relay2 command
        /// </summary>
        private ICommand relay2Command;

        /// <summary>
        /// The ilc command
        /// </summary>
        private ICommand iLCCommand;

        /// <summary>
        /// Backs IgnoreLOCCommand.
        /// </summary>
        private ICommand ignoreLOCCommand;
        /// <summary>
        /// Backs IgnoreREMCommand.
        /// </summary>
        private ICommand ignoreREMCommand;

        #region ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="ExtendedBaseUnitViewModel" /> class.
        /// </summary>
        public ExtendedBaseUnitViewModel(IDevicePropModel DevicePropertiesExtended)
            : base(DevicePropertiesExtended)
        {

        }

        #endregion ctor

        #region Properties
        /// <summary>
        /// Gets or sets a value indicating whether the <see cref="ExtendedBaseUnitViewModel"/> relay1 is on or not.
        /// </summary>
        /// <value>
        /// <c>true</c> if relay1 is on; otherwise, <c>false</c>.
        /// </value>
        public bool Relay1
        {
            get
            {
                return this.relay1;
            }

            set
            {
                this.relay1 = value;
                this.OnPropertyChanged(nameof(this.Relay1));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the <see cref="ExtendedBaseUnitViewModel"/> relay1 is enable or not.
        /// </summary>
        /// <value>
        /// <c>true</c> if relay1 is enable; otherwise, <c>false</c>.
        /// </value>
        public bool Relay1Enable
        {
            get
            {
                return this.relay1Enable;
            }

            set
            {
                this.relay1Enable = value;
                this.OnPropertyChanged(nameof(this.Relay1Enable));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the <see cref="ExtendedBaseUnitViewModel"/> relay2 is on or not.
        /// </summary>
        /// <value>
        /// <c>true</c> if relay2 is on; otherwise, <c>false</c>.
        /// </value>
        public bool Relay2
        {
            get
            {
                return this.relay2;
            }

            set
            {
                this.relay2 = value;
                this.OnPropertyChanged(nameof(this.Relay2));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the <see cref="ExtendedBaseUnitViewModel"/> relay2 is enable or not.
        /// </summary>
        /// <value>
        /// <c>true</c> if relay2 is enable; otherwise, <c>false</c>.
        /// </value>
        public bool Relay2Enable
        {
            get
            {
                return this.relay2Enable;
            }

            set
            {
                this.relay2Enable = value;
                this.OnPropertyChanged(nameof(this.Relay2Enable));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the <see cref="ExtendedBaseUnitViewModel"/> ILC is on or not.
        /// </summary>
        /// <value>
        /// <c>true</c> if iLC is on; otherwise, <c>false</c>.
        /// </value>
        public bool ILC
        {
            get
            {
                return this.iLC;
            }

            set
            {
                this.iLC = value;
                this.OnPropertyChanged(nameof(this.ILC));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the <see cref="ExtendedBaseUnitViewModel"/> ILC is enable or not.
        /// </summary>
        /// <value>
        /// <c>true</c> if iLC is enable; otherwise, <c>false</c>.
        /// </value>
        public bool ILCEnable
        {
            get
            {
                return this.iLCEnable;
            }

            set
            {
                this.iLCEnable = value;
                this.OnPropertyChanged(nameof(this.ILCEnable));
            }
        }

        /// <summary>
        /// Read-only indicator in practice: the ignore commands reassign the current value, so only
        /// UpdateLOCStatus changes it.
        /// </summary>
        public bool LOC
        {
            get
            {
                return this.lOC;
            }

            set
            {
                this.lOC = value;
                this.OnPropertyChanged(nameof(this.LOC));
            }
        }

        /// <summary>
        /// Mirrors LOC; the two are written as a pair so the view never shows both or neither after
        /// a status update.
        /// </summary>
        public bool REM
        {
            get
            {
                return this.rEM;
            }

            set
            {
                this.rEM = value;
                this.OnPropertyChanged(nameof(this.REM));
            }
        }

        /// <summary>
        /// Starts collapsed in InitialClass and is not changed by this class; derived view models
        /// decide when to show it.
        /// </summary>
        public Visibility AnalogSignalRemoteVisibility
        {
            get
            {
                return this.analogSignalRemoteVisibility;
            }

            set
            {
                this.analogSignalRemoteVisibility = value;
                this.OnPropertyChanged(nameof(this.AnalogSignalRemoteVisibility));
            }
        }

        #endregion Properties

        #region Commands

        /// <summary>
        /// Gets the relay1 command.
        /// </summary>
        /// <value>
        /// The relay1 command.
        /// </value>
        public ICommand Relay1Command
        {
            get
            {
                if (this.relay1Command == null)
                {
                    this.relay1Command = new RelayCommand(this.Relay1Execute);
                }

                return this.relay1Command;
            }
        }

        /// <summary>
        /// Executes the method which set the relay1 state.
        /// </summary>
        /// <param name="a">the parameter.</param>
        private void Relay1Execute(object a)
        {
            // The callback is bound before the enable flag drops, so the reply handler is what
            // turns the button back on.
            MessageOptions options = this.GetNonInteractiveMsgOptin(this.IsSetOUTPutRELay1Accepted);

            // Disables the toggle until the unit answers, which blocks a second click from sending
            // a competing set command.
            this.Relay1Enable = false;
            // Toggles from the last state read back from the unit, not from the control, so the
            // request is always the opposite of what the device reported.
            if (this.Relay1 == false)
            {
                this.Programming.SetOUTPutRELay1(On, options);
            }
            else
            {
                this.Programming.SetOUTPutRELay1(Off, options);
            }
        }

        /// <summary>
        /// Determines whether [is set OU tput relay1 accepted] [the specified answer].
        /// </summary>
        /// <param name="Answer">The answer.</param>
        private void IsSetOUTPutRELay1Accepted(IReceivedMessage Answer)
        {
            // A null or non-set reply, or a rejected command, skips the read-back and leaves
            // Relay1 at its old value.
            if (Answer != null)
            {
                ReceivedSetMessage result = Answer as ReceivedSetMessage;
                if (result != null)
                {
                    if (result.IsCommandAccepted())
                    {
                        // The state is re-queried instead of assumed, so Relay1 only changes when
                        // the unit reports it.
                        this.Programming.QueryOUTPutRELay1(this.GetNonInteractiveMsgOptin(this.UpdateRelay1State));
                    }
                    else
                    {
                    }
                }
            }

            // Runs on every path, including a null or rejected reply, so the control can never
            // stay locked.
            this.Relay1Enable = true;
        }

        /// <summary>
        /// Gets the relay2 command.
        /// </summary>
        /// <value>
        /// The relay2 command.
        /// </value>
        public ICommand Relay2Command
        {
            get
            {
                if (this.relay2Command == null)
                {
                    this.relay2Command = new RelayCommand(this.Relay2Execute);
                }

                return this.relay2Command;
            }
        }

        /// <summary>
        /// Executes the method which set the relay2 state.
        /// </summary>
        /// <param name="a">the parameter.</param>
        private void Relay2Execute(object a)
        {
            MessageOptions options = this.GetNonInteractiveMsgOptin(this.IsSetOUTPutRELay2Accepted);

            // Same guard as for relay 1: no new request until the previous answer arrives.
            this.Relay2Enable = false;
            // Sends the opposite of the last state read back from the unit.
            if (this.Relay2 == false)
            {
                this.Programming.SetOUTPutRELay2(On, options);
            }
            else
            {
                this.Programming.SetOUTPutRELay2(Off, options);
            }
        }

        /// <summary>
        /// Determines whether [is set OU tput relay2 accepted] [the specified answer].
        /// </summary>
        /// <param name="Answer">The answer.</param>
        private void IsSetOUTPutRELay2Accepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                ReceivedSetMessage result = Answer as ReceivedSetMessage;
                if (result != null)
                {
                    if (result.IsCommandAccepted())
                    {
                        // Relay2 follows the unit's query answer, not the requested value.
                        this.Programming.QueryOUTPutRELay2(this.GetNonInteractiveMsgOptin(this.UpdateRelay2State));
                    }
                    else
                    {
                    }
                }
            }

            // Re-enabled whatever the outcome of the set command.
            this.Relay2Enable = true;
        }

        /// <summary>
        /// Gets the ILC command.
        /// </summary>
        /// <value>
        /// The ILC command.
        /// </value>
        public ICommand ILCCommand
        {
            get
            {
                if (this.iLCCommand == null)
                {
                    this.iLCCommand = new RelayCommand(this.ILCExecute);
                }

                return this.iLCCommand;
            }
        }

        /// <summary>
        /// Executes the method which set the ILC state.
        /// </summary>
        /// <param name="a">the parameter.</param>
        private void ILCExecute(object a)
        {
            MessageOptions options = this.GetNonInteractiveMsgOptin(this.IsSetOUTPutILCAccepted);

            // Same guard as for the relays: the control stays disabled until
            // IsSetOUTPutILCAccepted runs.
            this.ILCEnable = false;
            if (this.ILC == false)
            {
                this.Programming.SetOUTPutILC(On, options);
            }
            else
            {
                this.Programming.SetOUTPutILC(Off, options);
            }
        }

        /// <summary>
        /// Determines whether [is set OU tput ilc accepted] [the specified answer].
        /// </summary>
        /// <param name="Answer">The answer.</param>
        private void IsSetOUTPutILCAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                ReceivedSetMessage result = Answer as ReceivedSetMessage;
                if (result != null)
                {
                    if (result.IsCommandAccepted())
                    {
                        // The ILC read-back also ends the query chain, see UpdateILCState.
                        this.Programming.QueryOUTPutILC(this.GetNonInteractiveMsgOptin(this.UpdateILCState));
                    }
                    else
                    {
                    }
                }
            }

            // Re-enabled on every path so a lost or rejected answer does not freeze the ILC
            // control.
            this.ILCEnable = true;
        }

        public ICommand IgnoreLOCCommand
        {
            get
            {
                if (this.ignoreLOCCommand == null)
                {
                    this.ignoreLOCCommand = new RelayCommand(this.IgnoreLOCExecute);
                }

                return this.ignoreLOCCommand;
            }
        }

        private void IgnoreLOCExecute(object a)
        {
            // Reassigning the same values raises PropertyChanged, which pushes the device-reported
            // state back to the view and undoes any click on the indicator.
            this.LOC = this.LOC; //We return what ever the user has entered. We only want to see value. So nothing happen
            this.REM = this.REM;
        }

        public ICommand IgnoreREMCommand
        {
            get
            {
                if (this.ignoreREMCommand == null)
                {
                    this.ignoreREMCommand = new RelayCommand(this.IgnoreREMExecute);
                }

                return this.ignoreREMCommand;
            }
        }

        private void IgnoreREMExecute(object a)
        {
            //We return what ever the user has entered. We only want to see value. So nothing happen
            this.REM = this.REM;
            // Same as IgnoreLOCExecute: restores both indicators to the last values read from the
            // unit.
            this.LOC = this.LOC;
        }

        #endregion Commands

        #region Methode

        /// <summary>
        /// Initials the is enables analog programming properties.
        /// </summary>
        private void InitialIsEnablesAnalogProgrammingProperties()
        {
            // All toggles stay disabled until a connection exists; InitialzeOnceWhenConnected
            // turns them on.
            this.ILCEnable = false;
            this.Relay1Enable = false;
            this.Relay2Enable = false;
            this.AnalogSignalRemoteVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Initials the on connection analog programming properties.
        /// </summary>
        private void InitialOnConnectionAnalogProgrammingProperties()
        {
            this.ILCEnable = true;
            this.Relay1Enable = true;
            this.Relay2Enable = true;
        }

        protected override void InitialClass()
        {
            // Base initialisation runs first, so these defaults override whatever the base sets
            // for the same properties.
            base.InitialClass();
            this.InitialIsEnablesAnalogProgrammingProperties();
        }

        protected override void InitialzeOnceWhenConnected()
        {
            // Enabling happens only after base connection setup has finished.
            base.InitialzeOnceWhenConnected();
            this.InitialOnConnectionAnalogProgrammingProperties();
        }

        /// <summary>
        /// Updates the relay1 state.
        /// </summary>
        /// <param name="Answer">The answer.</param>
        protected void UpdateRelay1State(IReceivedMessage Answer)
        {
            ReceivedQueryMessage result = Answer as ReceivedQueryMessage;
            if (result != null)
            {
                string answer = result.GetAnswer();
                if (!string.IsNullOrEmpty(answer))
                {
                    // Lower-cased so that an upper-case keyword still matches On or Off; numeric
                    // forms "1" and "0" are accepted as well.
                    answer = answer.ToLower();
                    // Any other answer leaves Relay1 unchanged rather than guessing a state.
                    if ((answer == On) || (answer == "1"))
                    {
                        this.Relay1 = true;
                    }
                    else if ((answer == Off) || (answer == "0"))
                    {
                        this.Relay1 = false;
                    }
                }
            }
        }

        /// <summary>
        /// Updates the relay2 state.
        /// </summary>
        /// <param name="Answer">The answer.</param>
        protected void UpdateRelay2State(IReceivedMessage Answer)
        {
            ReceivedQueryMessage result = Answer as ReceivedQueryMessage;
            if (result != null)
            {
                string answer = result.GetAnswer();
                if (!string.IsNullOrEmpty(answer))
                {
                    answer = answer.ToLower();
                    if ((answer == On) || (answer == "1"))
                    {
                        this.Relay2 = true;
                    }
                    else if ((answer == Off) || (answer == "0"))
                    {
                        this.Relay2 = false;
                    }
                }
            }
        }

        /// <summary>
        /// Updates the ILC state.
        /// </summary>
        /// <param name="Answer">The answer.</param>
        protected void UpdateILCState(IReceivedMessage Answer)
        {
            ReceivedQueryMessage result = Answer as ReceivedQueryMessage;
            if (result != null)
            {
                string answer = result.GetAnswer();
                // Unlike the relay handlers this accepts an empty answer, which matches neither
                // branch and leaves ILC unchanged.
                if (answer != null)
                {
                    answer = answer.ToLower();
                    if ((answer == On) || (answer == "1"))
                    {
                        this.ILC = true;
                    }
                    else if ((answer == Off) || (answer == "0"))
                    {
                        this.ILC = false;
                    }
                }
            }

            // Set even when the answer is missing or unparsable, so waiting on all queries cannot
            // hang on a bad ILC reply.
            this.HasAllQueriesReceived = true;
        }

        /// <summary>
        /// Derives LOC and REM from a numeric status value; virtual so a model can read the status
        /// differently.
        /// </summary>
        protected virtual void UpdateLOCStatus(IReceivedMessage Answer)
        {
            ReceivedQueryMessage result = Answer as ReceivedQueryMessage;
            if (result != null)
            {
                string answer = result.GetAnswer();
                if (answer != null)
                {
                    if (this.Language == ELanguage.GEN)
                    {
                        // GEN answers are hexadecimal and are converted to decimal text so that
                        // one TryParse handles both languages. For example, "1000" becomes "4096".
                        // Text that is not hex is ignored here.
                        int hexValue;
                        if (!System.Int32.TryParse(answer, System.Globalization.NumberStyles.HexNumber, null, out hexValue))
                            return;
                        answer = hexValue.ToString();
                    }

                    int val;
                    // An answer that is not a number leaves LOC and REM untouched.
                    if (System.Int32.TryParse(answer, out val))
                    {
                        // Bit 12 (4096) and bit 13 (8192). For example, a value of 4096 or 12288
                        // gives REM; a value of 0 or 2048 gives LOC.
                        bool autoRemoteFrontSwitch = (val & 4096) != 0;
                        bool autoRemoteAnalog = (val & 8192) != 0;
                        if (autoRemoteFrontSwitch || autoRemoteAnalog)
                        {
                            this.LOC = false;
                            this.REM = true;
                        }
                        else
                        {
                            this.LOC = true;
                            this.REM = false;
                        }
                    }
                }
            }
        }

        #endregion Methode
    }
}
