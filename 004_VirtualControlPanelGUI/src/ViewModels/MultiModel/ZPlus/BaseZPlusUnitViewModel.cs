/*
 * Adds a fault table, foldback-delay and UVL-delay inputs, and commands that set those delays on
 * top of ExtendedBaseUnitViewModel, and leaves the device exchange to subclasses. The constructor
 * stores the four delay limits and registers Validation with the base, which calls it with a
 * property name to get an error text for that field. A set command runs the subclass's Set*Execute
 * method. The subclass's IsSet*Accepted and UpdateProg* overrides handle the reply and fill the
 * Prog* read-back strings. InitialClass runs the base setup, then clears the delay strings and
 * makes the delay and signal panels visible.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using FenleVik.WindowsHelpers;
using VirtualControlPanel.CrossPlatform.Models.DeviceTable;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.GUI.ViewModels.Base;

namespace VirtualControlPanel.GUI.ViewModels.MultiModel.ZPlus
{
    internal abstract class BaseZPlusUnitViewModel : ExtendedBaseUnitViewModel
    {
        #region Members

        /// <summary>
        /// Index of each fault bit, paired with the message field of the same prefix below. Faults
        /// reads these only once, when it builds its cached list, so a subclass that changes one
        /// must do so before Faults is first read.
        /// </summary>
        protected int ACIndexRegister = 1;
        protected int OTPIndexRegister = 2;
        protected int FLDIndexRegister = 3;
        protected int OVPIndexRegister = 4;
        protected int SOIndexRegister = 5;
        protected int OFFIndexRegister = 6;
        protected int INTIndexRegister = 7;
        protected int UVPIndexRegister = 8;
        protected int INPOIndexRegister = 10;
        protected int INTOIndexRegister = 11;
        protected int ITMOIndexRegister = 12;
        protected int ICOMIndexRegister = 13;

        /// <summary>
        /// Display text for each fault. Each one is paired with the index field that has the same
        /// prefix.
        /// </summary>
        private string ACMessageRegister = "AC Fail";
        private string OTPMessageRegister = "Over Temperature Protection";
        private string FLDMessageRegister = "Fold-Back Protection";
        private string OVPMessageRegister = "Over Voltage Protection";
        private string SOMessageRegister = "Shut-Off (Daisy)";
        private string OFFMessageRegister = "Output-Off";
        private string INTMessageRegister = "Interlock";
        private string UVPMessageRegister = "Under Voltage Protection";
        private string INPOMessageRegister = "Internal Input Overflow";
        private string INTOMessageRegister = "Internal Overflow";
        private string ITMOMessageRegister = "Internal Time-Out";
        private string ICOMMessageRegister = "Internal Comm. Error";

        /// <summary>
        /// Each subclass passes its own limits to the constructor.
        /// </summary>
        private readonly double MinFoldbackDelay;
        /// <summary>
        /// Each limit is inclusive and is read only by Validation.
        /// </summary>
        private readonly double MaxFoldbackDelay;
        private readonly double MinUVLDelay;
        private readonly double MaxUVLDelay;
        /// <summary>
        /// Cached fault table, null until Faults is first read.
        /// </summary>
        private IEnumerable<Tuple<int, string>> faults;

        /// <summary>
        /// Input* holds the text the user types and Prog* the value read back from the device. Each
        /// Visibility field shows or hides its panel.
        /// </summary>
        private string inputFoldbackDelay;
        private string progFoldbackDelay;
        private Visibility foldbackDelayVisibility;

        private string inputUVLDelay;
        private string progUVLDelay;
        private Visibility uVLDelayVisibility;

        private Visibility digitalSignalsVisibility;

        private ICommand setFoldbackDelayCommand;
        private ICommand setUVLDelayCommand;
        #endregion

        #region Constructor 
        /// <summary>
        /// The limits are stored before Validation is registered, so every check sees them. For
        /// example, a subclass that passes 0 and 25.5 makes a typed 30 fail the range check.
        /// </summary>
        public BaseZPlusUnitViewModel(IDevicePropModel DevicePropertiesExtended, double MinFoldbackDelay, double MaxFoldbackDelay, double MinUVLDelay, double MaxUVLDelay)
           : base(DevicePropertiesExtended)
        {
            this.MinFoldbackDelay = MinFoldbackDelay;
            this.MaxFoldbackDelay = MaxFoldbackDelay;
            this.MinUVLDelay = MinUVLDelay;
            this.MaxUVLDelay = MaxUVLDelay;
            AddValidationDelegate(Validation);
        }
        #endregion

        #region Properties
        protected override IEnumerable<Tuple<int, string>> Faults
        {
            get
            {
                // The list is built on the first get and the same list is returned afterwards, so
                // later changes to the index fields are not picked up.
                if (faults == null)
                {
                    faults = new List<Tuple<int, string>>
                    {
                        new Tuple<int, string>(ACIndexRegister, ACMessageRegister),
                        new Tuple<int, string>(OTPIndexRegister, OTPMessageRegister),
                        new Tuple<int, string>(FLDIndexRegister, FLDMessageRegister),
                        new Tuple<int, string>(OVPIndexRegister, OVPMessageRegister),
                        new Tuple<int, string>(SOIndexRegister, SOMessageRegister),
                        new Tuple<int, string>(INTIndexRegister, INTMessageRegister),
                        new Tuple<int, string>(UVPIndexRegister, UVPMessageRegister),
                        new Tuple<int, string>(INPOIndexRegister, INPOMessageRegister),
                        new Tuple<int, string>(INTOIndexRegister, INTOMessageRegister),
                        new Tuple<int, string>(ITMOIndexRegister, ITMOMessageRegister),
                        new Tuple<int, string>(ICOMIndexRegister, ICOMMessageRegister)
                    };
                }

                return faults;
            }
        }
        #endregion

        #region Validation
        /// <summary>
        /// Returns null when the field is valid or has no rule here, and an error text otherwise.
        /// With limits 0 and 25.5, "12.5" passes, "30" returns the range message followed by "0 ~
        /// 25.5", and "abc" returns the numbers-only message.
        /// </summary>
        private string Validation(string columnName)
        {
            // Columns are matched by the literal property name, so renaming InputUVLDelay or
            // InputFoldbackDelay also requires changing these strings.
            if (columnName == "InputUVLDelay")
            {
                // An empty or null box counts as valid, so clearing the input shows no error.
                if (string.IsNullOrEmpty(InputUVLDelay))
                    return null;

                double inputValue;
                // Parsing uses the current culture, so the decimal separator follows the user's
                // regional settings.
                if (double.TryParse(InputUVLDelay, out inputValue))
                {
                    if (inputValue < MinUVLDelay || inputValue > MaxUVLDelay)
                        return VirtualControlPanel.UserMessages.UserWarnings.UVLDelayRangeOf + MinUVLDelay + " ~ " + MaxUVLDelay;
                }
                else
                    return VirtualControlPanel.UserMessages.UserWarnings.NumbersOnlyMessage;
            }
            else if (columnName == "InputFoldbackDelay")
            {
                if (string.IsNullOrEmpty(InputFoldbackDelay))
                    return null;

                double inputValue;
                if (double.TryParse(InputFoldbackDelay, out inputValue))
                {
                    if (inputValue < MinFoldbackDelay || inputValue > MaxFoldbackDelay)
                        return VirtualControlPanel.UserMessages.UserWarnings.FoldbackDelayRangeOf + MinFoldbackDelay + " ~ " + MaxFoldbackDelay;
                }
                else
                    return VirtualControlPanel.UserMessages.UserWarnings.NumbersOnlyMessage;
            }
            // Any column other than the two delay inputs has no rule here.
            return null;

        }
        #endregion

        #region
        /// <summary>
        /// Each setter stores the value and raises change notification every time, without
        /// comparing it to the old value.
        /// </summary>
        public string InputFoldbackDelay
        {
            get { return inputFoldbackDelay; }
            set
            {
                inputFoldbackDelay = value;
                OnPropertyChanged("InputFoldbackDelay");
            }
        }
        public string ProgFoldbackDelay
        {
            get { return progFoldbackDelay; }
            set
            {
                progFoldbackDelay = value;
                OnPropertyChanged("ProgFoldbackDelay");
            }
        }

        /// <summary>
        /// Fixed placeholder text for the foldback-delay input box.
        /// </summary>
        public string InputFoldbackDelayWatermark
        {
            get { return "Set delay"; }
        }
        public Visibility FoldbackDelayVisibility
        {
            get
            {
                return foldbackDelayVisibility;
            }
            set
            {
                foldbackDelayVisibility = value;
                OnPropertyChanged("FoldbackDelayVisibility");
            }
        }

        public string InputUVLDelay
        {
            get { return inputUVLDelay; }
            set
            {
                inputUVLDelay = value;
                OnPropertyChanged("InputUVLDelay");
            }
        }

        public string ProgUVLDelay
        {
            get { return progUVLDelay; }
            set
            {
                progUVLDelay = value;
                OnPropertyChanged("ProgUVLDelay");
            }
        }
        public string InputUVLDelayWatermark
        {
            get { return "Set UVP delay"; }
        }
        public Visibility UVLDelayVisibility
        {
            get
            {
                return uVLDelayVisibility;
            }
            set
            {
                uVLDelayVisibility = value;
                OnPropertyChanged("UVLDelayVisibility");
            }
        }

        public Visibility DigitalSignalsVisibility
        {
            get { return digitalSignalsVisibility; }
            set
            {
                digitalSignalsVisibility = value;
                OnPropertyChanged("DigitalSignalsVisibility");
            }
        }

        /// <summary>
        /// The command is created on the first get and reused. It forwards its parameter to the
        /// subclass's SetFoldbackDelayExecute.
        /// </summary>
        public ICommand SetFoldbackDelayCommand
        {
            get
            {
                if (setFoldbackDelayCommand == null)
                {
                    setFoldbackDelayCommand = new RelayCommand(SetFoldbackDelayExecute);
                }

                return setFoldbackDelayCommand;
            }
        }

        /// <summary>
        /// Created lazily like SetFoldbackDelayCommand, and runs the subclass's SetUVLDelayExecute.
        /// </summary>
        public ICommand SetUVLDelayCommand
        {
            get
            {
                if (setUVLDelayCommand == null)
                {
                    setUVLDelayCommand = new RelayCommand(SetUVLDelayExecute);
                }

                return setUVLDelayCommand;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Subclass hooks: Set*Execute sends the typed delay, IsSet*Accepted handles the device's
        /// reply to that set, and UpdateProg* turns a query answer into the Prog* strings.
        /// </summary>
        protected abstract void UpdateProgFoldbackDelay(IReceivedMessage Answer);
        protected abstract void UpdateProgUVLDelay(IReceivedMessage Answer);

        protected abstract void SetUVLDelayExecute(object p0);
        protected abstract void SetFoldbackDelayExecute(object p0);

        protected abstract void IsSetOUTPutPROTectionFOLDbackDELayAccepted(IReceivedMessage Answer);
        protected abstract void IsSetVOLTagePROTectionLOWDELayAccepted(IReceivedMessage Answer);
        private void InitialProtectionVisibility()
        {
            UVLDelayVisibility = Visibility.Visible;
            FoldbackDelayVisibility = Visibility.Visible;
        }
        private void InitialAnalogProgrammingVisibility()
        {

            DigitalSignalsVisibility = Visibility.Visible;
            // AnalogSignalRemoteVisibility belongs to the base view model and is made visible
            // together with the digital signals.
            AnalogSignalRemoteVisibility = Visibility.Visible;
        }
        private void InitialProtectionInputs()
        {
            InputUVLDelay = string.Empty;
            ProgUVLDelay = string.Empty;
            InputFoldbackDelay = string.Empty;
            ProgFoldbackDelay = string.Empty;
        }
        /// <summary>
        /// The base setup runs first. Then the delay strings are cleared before the panels are
        /// shown, so the inputs start empty each time InitialClass runs.
        /// </summary>
        protected override void InitialClass()
        {
            base.InitialClass();

            InitialProtectionInputs();
            InitialProtectionVisibility();
            InitialAnalogProgrammingVisibility();
        }
        #endregion
    }
}
