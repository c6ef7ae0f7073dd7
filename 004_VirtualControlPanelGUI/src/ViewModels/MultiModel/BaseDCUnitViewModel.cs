/*
 * Runs one DC unit's panel. It connects through AccessHelper, keeps the connection overlay and
 * status flags in step, polls the unit on a timer and copies query answers into bindable
 * properties. Connect stores the device access object, hooks its fatal-error and language-change
 * events, resets all state through InitialClass and picks a tab-specific poll builder. Once
 * StartSyncData is called, each timer tick reaches UpdateUnit, which sends the next batch only
 * after HasAllQueriesReceived is back to true. Every outgoing batch passes through
 * EncapsulateWithAddress, which puts an instrument-select message first on non-LAN links. Derived
 * classes supply the three tab query builders and the fault bit table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using FenleVik.CoreHelpers.UI;
using FenleVik.WindowsHelpers;
using VirtualControlPanel.AccessManager;
using VirtualControlPanel.CrossPlatform.Enums;
using VirtualControlPanel.CrossPlatform.Events;
using VirtualControlPanel.CrossPlatform.Models.DeviceTable;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.DeviceAccess.Events;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.GUI.Helpers;
using VirtualControlPanel.GUI.ViewModels.Base;
using VirtualControlPanel.Products.Interfaces;
using VirtualControlPanel.UserMessages;

namespace VirtualControlPanel.GUI.ViewModels.MultiModel
{

    /// <summary>
    /// Derived classes must supply FirstTabTimerCallback, SecondTabTimerCallback,
    /// ThirdTabTimerCallback and Faults. InitialClass, InitialzeOnceWhenConnected and
    /// SendOnceWhenConnected are the virtual hooks around construction and connection.
    /// </summary>
    internal abstract class BaseDCUnitViewModel : BaseViewModel
    {
        #region Global Constants

        /// <summary>
        /// Polling timer, or null while polling is stopped. StopSyncData disposes and nulls it, and
        /// StartSyncData creates a fresh one.
        /// </summary>
        private System.Threading.Timer RoutineInterval;
        /// <summary>
        /// PreDelay given to the instrument-select message for one series only; see
        /// EncapsulateWithAddress.
        /// </summary>
        private const int GENSeriesDelay = 200;
        // AC
        protected const string On = "on";
        /// <summary>
        /// On, Off, One and Zero are compared with answers after ToLower, so they must stay
        /// lowercase. On and Off are also the arguments of the output set command.
        /// </summary>
        protected const string Off = "off";
        protected const string One = "1";
        protected const string Zero = "0";
        /// <summary>
        /// Due time and period in milliseconds for System.Threading.Timer: the first poll fires
        /// immediately and then repeats every 500 ms.
        /// </summary>
        private const int TimerDelay = 0;
        private const int TimerInterval = 500;
        // Loading
        private const string ConnectionMessage = "Connecting";
        /// <summary>
        /// Overlay titles that LoadingDelay writes into ConnectionTitle, one for each status
        /// handled in its switch.
        /// </summary>
        private const string DisconnectionMessage = "Disconnecting";
        private const string ReconnectionMessage = "Trying to reconnect";
        private const string PausedMessage = "Wait for the reconnection to complete";
        private const string ConnectionFailedMessage = "Connection Failed";
        // Flags for Output modes by txt
        private const string OutputOFFModeByTxt = "off";
        /// <summary>
        /// Lowercase answers of the output-mode query that UpdateOutputMode maps onto the four mode
        /// flags.
        /// </summary>
        private const string OutputCCModeByTxt = "cc";
        private const string OutputCVModeByTxt = "cv";
        private const string OutputCPModeByTxt = "cp";
        /// <summary>
        /// Numeric forms of the foldback answers. UpdateProgFoldbackMode compares with Zero, One
        /// and FoldbackCVModeByInt, which hold the same digits.
        /// </summary>
        protected const string FoldbackOFFModeByInt = "0";
        protected const string FoldbackCCModeByInt = "1";
        protected const string FoldbackCVModeByInt = "2";
        /// <summary>
        /// Text forms of the foldback answers. UpdateProgFoldbackMode lowercases them before
        /// comparing, so their case here does not affect matching.
        /// </summary>
        protected const string FoldbackOFFModeByTxt = "OFF";
        protected const string FoldbackCCModeByTxt = "CC";
        protected const string FoldbackCVModeByTxt = "CV";

        /// <summary>
        /// Title that InitialProtectionClass gives to UVLTitle on every reset.
        /// </summary>
        protected const string UVPUVLInputTitle = "UVL/UVP";
        protected const string UVLInputTitle = "UVL";

        /// <summary>
        /// Two shared sentences that InitialProtectionClass puts in front of each of the three mode
        /// lines below to build the foldback tooltips.
        /// </summary>
        protected const string FoldbackFirstMessage = "Foldback mode is used to disable the power supply's output if a transition between operation modes occurs.\n";
        protected const string FoldbackSecondMessage = "Power supply turns output off after a specified delay if there is a transition into CV mode or into CC mode.\n";
        protected const string FoldbackOffMessage = "OFF - Disable foldback mode.";
        protected const string FoldbackCCMessage = "CC – Enable Constant Current (CC) Foldback mode.";
        protected const string FoldbackCVMessage = "CV – Enable Constant Voltage (CV) Foldback mode.";

        #endregion

        #region Fields

        /// <summary>
        /// Backing field for Status. Write through the property so that IsOn and the
        /// main-connection button follow.
        /// </summary>
        private EUnitStatus status;
        /// <summary>
        /// Limits kept as text. They are empty until InitialzeOnceWhenConnected fills them from
        /// Product, and every InitialClass empties them again. The range checks parse them, so an
        /// empty value makes any range check return false.
        /// </summary>
        private string MaxVoltage;
        private string MinVoltage;
        private string MaxCurrent;
        private string MinCurrent ;
        /// <summary>
        /// Protection limits, stored as re-formatted numbers by UpdateOVPMax, UpdateOVPMin,
        /// UpdateUVLMax and UpdateUVLMin, and reset to empty by InitialrotectionMembers.
        /// </summary>
        private string OVPMax;
        private string OVPMin;
        private string UVLMax;
        private string UVLMin;
        /// <summary>
        /// Set by LoadedCommand. UpdateFaults does nothing until it is true, and no shown code sets
        /// it back to false.
        /// </summary>
        private bool IsLoaded;
        /// <summary>
        /// Builds the poll batch for the selected tab. InitialTimerQueries chooses it, and it is
        /// set to null when the unit is removed or handed to the main connection.
        /// </summary>
        private UpdateDelegate UpdateValues;
        /// <summary>
        /// True from the moment an output on/off command is sent until its answer arrives.
        /// Meanwhile UpdateOutputState ignores polled state.
        /// </summary>
        private bool IsChangeOutputStateCommandSent;
        /// <summary>
        /// Keywords that Validation accepts in place of numbers for some series. They are compared
        /// with lowercased input, so keep them lowercase.
        /// </summary>
        protected string MaxParameterPrefix = "max";
        protected string MinParameterPrefix = "min";


        #endregion

        #region Constructors

        /// <summary>
        /// Copies the identity fields from the device model, then shows the Connecting overlay
        /// while Status is Disconnected, so IsOn is false and the main-connection button is hidden.
        /// InitialClass is virtual and called here, so a derived override runs before the derived
        /// constructor body and cannot rely on fields that body sets.
        /// </summary>
        public BaseDCUnitViewModel(IDevicePropModel devicePropertiesExtended) : base()
        {
            DevicePropertiesExtended = devicePropertiesExtended;
            SeriesType = DevicePropertiesExtended.SeriesType;
            DeviceProperties = this.DevicePropertiesExtended.DeviceProperties;
            Address = devicePropertiesExtended.Address;
            IDN = devicePropertiesExtended.IDN;
            Language = DeviceProperties.Language;
            Status = EUnitStatus.Disconnected;
            LoadingDelay(EUnitStatus.Connecting);
            InitialClass();
            // InitialTimerQueries reads this index on connect; 0 selects FirstTabTimerCallback.
            SelectedTab = 0;
        }

        #endregion

        #region Methods
        /// <summary>
        /// Stop refreshing the data in Init IO and Communication tabs
        /// </summary>
        public void StopSyncData()
        {
            // Change to Infinite stops further ticks before Dispose. A callback already running on
            // a thread-pool thread can still finish. Nulling the field lets a later StartSyncData
            // create a new timer and turns a second stop call into a no-op.
            if (RoutineInterval != null)
            {
                RoutineInterval.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
                RoutineInterval.Dispose();
                RoutineInterval = null;
            }
        }
        /// <summary>
        /// Start refreshing the data in Init IO and Communication tabs
        /// </summary>
        public void StartSyncData()
        {
            // With due time 0 the first tick runs at once; later ticks follow every TimerInterval
            // on thread-pool threads.
            RoutineInterval = new System.Threading.Timer(OnTimerElapsed, null, TimerDelay, TimerInterval);
        }
        private void OnTimerElapsed(object a)
        {
            // Polls only while connected; during failed, suspended or reconnecting states the
            // ticks pass without sending anything.
            if (Status == EUnitStatus.Connected)
            {
                UpdateUnit();
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// BaseDeviceAccess (both Serial and Ethernet)
        /// This would be initialized once the unit is connected
        /// </summary>
        public IDeviceAccess Manager { get; private set; }
        /// <summary>
        /// It holds the device product model and protocols with DeviceTable as model holder
        /// USe "DeviceProperties" field instead to get less fields
        /// </summary>
        public IDevicePropModel DevicePropertiesExtended { get; private set; }
        /// <summary>
        /// It holds the device product model and protocols (no model holder - DeviceTable)
        /// Use this field instead of "DevicePropertiesExtended" 
        /// </summary>
        public IDeviceProp DeviceProperties { get; private set; }
        /// <summary>
        /// Set the unit status as "Connected", "Disconnected", "ReConnected", "ReConnecting", and "RetryReconnect".
        /// for any other status manually update the "LoadingDelay" method.
        /// </summary>
        public EUnitStatus Status
        {
            get
            {
                return status;
            }
            set
            {
                status = value;
                // Connected turns IsOn on and shows the main-connection button. Every other
                // status, Reconnecting included, hides the button and sets IsOn to false. The
                // overlay is not changed here, so callers pair this with LoadingDelay.
                if (status == EUnitStatus.Connected)
                {
                    IsOn = true;
                    OpenMainConnectionVisibility = Visibility.Visible;
                }
                else
                {
                    OpenMainConnectionVisibility = Visibility.Hidden;
                    IsOn = false;
                }
            }
        }
        /// <summary>
        /// Unit product
        /// </summary>
        protected IDCSeries Product => Manager.Product as IDCSeries;
        /// <summary>
        /// Unit programming
        /// </summary>
        protected IDCProgramming Programming => Manager.Programming as IDCProgramming;
        #endregion        

        #region ViewModelProperties       

        /// <summary>
        /// Validator that InitialClass registers through AddValidationDelegate. It gets a property
        /// name and returns a warning text, or null when the value is acceptable or the name is not
        /// one of the four input properties. Empty input is always accepted.
        /// </summary>
        private string Validation(string columnName)
        {
            switch (columnName)
            {
                case ("InputVoltage"):
                    {

                        if (string.IsNullOrEmpty(InputVoltage))
                        {
                            return null;
                        }

                        if (double.TryParse(InputVoltage, out double vol))
                        {
                            if (!IsVoltageInAcceptedRange(vol))
                            {
                                // Example: with limits "0" and "60", input "70" parses but fails
                                // IsVoltageInAcceptedRange, so the result is the range warning
                                // ending in "0 ~ 60". Before connection the limits are empty. The
                                // range check then fails, but this guard skips the warning and the
                                // case falls through to null.
                                if (!string.IsNullOrEmpty(MinVoltage) && !string.IsNullOrEmpty(MaxVoltage))
                                {
                                    return UserWarnings.VoltageRange + MinVoltage + " ~ " + MaxVoltage;
                                }
                            }
                        }
                        else
                        {
                            // Non-numeric text is accepted only when it is "max" or "min" in any
                            // case, the language is SCPI and the series is not the one compared
                            // last. The series test is evaluated last, so Product, which reads
                            // Manager, is touched only when the first two conditions hold.
                            if (((InputVoltage.ToLower() == MaxParameterPrefix || InputVoltage.ToLower() == MinParameterPrefix) && Language == Products.Enums.ELanguage.SCPI && Product.GetSeries() != Products.Enums.ESeries.Genesys))
                            {
                                return null;
                            }

                            return UserWarnings.NumbersOnlyMessage;
                        }

                        break;
                    }
                case ("InputCurrent"):
                    {

                        if (string.IsNullOrEmpty(InputCurrent))
                        {
                            return null;
                        }

                        if (double.TryParse(InputCurrent, out double cur))
                        {
                            if (!IsCurrentInAcceptedRange(cur))
                            {
                                // The lower bound tested by IsCurrentInAcceptedRange is the
                                // literal 0. MinCurrent only appears in the text, and it holds "0"
                                // after connection.
                                if (!string.IsNullOrEmpty(MinCurrent) && !string.IsNullOrEmpty(MaxCurrent))
                                {
                                    return UserWarnings.CurrentRange + MinCurrent + " ~ " + MaxCurrent;
                                }
                            }
                        }
                        else
                        {
                            if (((InputCurrent.ToLower() == MaxParameterPrefix || InputCurrent.ToLower() == MinParameterPrefix) && Language == Products.Enums.ELanguage.SCPI && Product.GetSeries() != Products.Enums.ESeries.Genesys))
                            {
                                return null;
                            }

                            return UserWarnings.NumbersOnlyMessage;
                        }

                        break;
                    }
                case ("InputOVP"):
                    {

                        //EMPTY OVP
                        if (string.IsNullOrEmpty(InputOVP))
                        {
                            return null;
                        }
                        //OVP Parameter
                        if (double.TryParse(InputOVP, out double ovp))
                        {
                            // Only the sign is checked for OVP. OVPMax and OVPMin are not used
                            // here, so any non-negative number passes.
                            if (ovp < 0)
                            {
                                return UserWarnings.PositiveNumbersOnlyMessage;
                            }
                        }
                        else
                        {
                            // Here the keywords are allowed for two listed series rather than
                            // refused for one, and the language test comes after the series test.
                            if ((InputOVP?.ToLower() == MaxParameterPrefix || InputOVP?.ToLower() == MinParameterPrefix) && ((Product.GetSeries() == Products.Enums.ESeries.ZPlus || Product.GetSeries() == Products.Enums.ESeries.GenesysPlusDC) && Language == Products.Enums.ELanguage.SCPI))
                            {
                                return null;
                            }

                            return UserWarnings.NumbersOnlyMessage;
                        }

                        break;
                    }
                case ("InputUVL"):

                    {

                        //EMPTY UVL
                        if (string.IsNullOrEmpty(InputUVL))
                        {
                            return null;
                        }

                        //UVL Parameter
                        if (double.TryParse(InputUVL, out double uvl))
                        {
                            // Same rule as OVP: negative numbers are refused and no upper limit is
                            // applied.
                            if (uvl < 0)
                            {
                                return UserWarnings.PositiveNumbersOnlyMessage;
                            }
                        }
                        else
                        {
                            if ((InputUVL?.ToLower() == MaxParameterPrefix || InputUVL?.ToLower() == MinParameterPrefix) && ((Product.GetSeries() == Products.Enums.ESeries.ZPlus || Product.GetSeries() == Products.Enums.ESeries.GenesysPlusDC) && Language == Products.Enums.ELanguage.SCPI))
                            {
                                return null;
                            }

                            return UserWarnings.NumbersOnlyMessage;
                        }

                        break;
                    }               
            }
            // Reached through the break paths (numeric and in range, or limits still unknown) and
            // for unknown property names.
            return null;
        }

        #region MainScreenProperty
        private bool isOn;
        /// <summary>
        /// Only the Status setter changes this in the shown code, so it mirrors whether Status is
        /// Connected.
        /// </summary>
        public bool IsOn
        {
            get
            {
                return isOn;
            }

            set
            {
                isOn = value;
                OnPropertyChanged("IsOn");
            }
        }

        private bool unitWorkspaceIsEnabled;
        public bool UnitWorkspaceIsEnabled
        {
            get
            {
                return unitWorkspaceIsEnabled;
            }

            set
            {
                unitWorkspaceIsEnabled = value;
                OnPropertyChanged("UnitWorkspaceIsEnabled");
            }
        }


        private int blurScreen;
        /// <summary>
        /// LoadingDelay sets it to 0 when connected and to 10 for every other overlay state.
        /// </summary>
        public int BlurScreen
        {
            get
            {
                return blurScreen;
            }

            set
            {
                blurScreen = value;
                OnPropertyChanged("BlurScreen");
            }
        }

        private Visibility openMainConnectionVisibility;
        public Visibility OpenMainConnectionVisibility
        {
            get
            {
                return openMainConnectionVisibility;
            }

            set
            {
                openMainConnectionVisibility = value;
                OnPropertyChanged("OpenMainConnectionVisibility");
            }
        }

        private Visibility progressBarViewVisibility;
        public Visibility ProgressBarViewVisibility
        {
            get
            {
                return progressBarViewVisibility;
            }

            set
            {
                progressBarViewVisibility = value;
                OnPropertyChanged("ProgressBarViewVisibility");
            }
        }

        private string connectionTitle;
        public string ConnectionTitle
        {
            get
            {
                return connectionTitle;
            }

            set
            {
                connectionTitle = value;
                OnPropertyChanged("ConnectionTitle");
            }
        }


        private bool reconnectionEnabled;
        /// <summary>
        /// Enabled for both Reconnecting and ConnectionFailed, but LoadingDelay makes the button
        /// visible only for ConnectionFailed.
        /// </summary>
        public bool ReconnectionEnabled
        {
            get
            {
                return reconnectionEnabled;
            }

            set
            {
                reconnectionEnabled = value;
                OnPropertyChanged("ReconnectionEnabled");
            }
        }

        private Visibility reconnectionVisibility;
        public Visibility ReconnectionVisibility
        {
            get
            {
                return reconnectionVisibility;
            }

            set
            {
                reconnectionVisibility = value;
                OnPropertyChanged("ReconnectionVisibility");
            }
        }


        #endregion

        #region InitIOandCommsProperties

        private int selectdTab;
        /// <summary>
        /// Index read by InitialTimerQueries: 0, 1 and 2 map to the three tab callbacks. Any other
        /// value keeps the previously chosen callback.
        /// </summary>
        public int SelectedTab
        {
            set
            {
                selectdTab = value;
                OnPropertyChanged("SelectedTab");
            }
            get
            { return selectdTab; }
        }

        public string IDN { get; private set; }
        public int Address { get; private set; }
        public string SeriesType { get; private set; }

        #region Control

        private string inputVoltage;
        public string InputVoltage
        {
            get
            {
                return inputVoltage;
            }
            set
            {
                inputVoltage = value;
                OnPropertyChanged("InputVoltage");
            }
        }

        private string measuredVoltage;
        public string MeasuredVoltage
        {
            get
            {
                return measuredVoltage;
            }
            set
            {
                measuredVoltage = value;
                OnPropertyChanged("MeasuredVoltage");
            }
        }

                private string programmedVoltage;
        public string ProgrammedVoltage
        {
            get
            {
                return programmedVoltage;
            }
            set
            {
                programmedVoltage = value;
                OnPropertyChanged("ProgrammedVoltage");
            }
        }

        public string InputVoltageWatermark
        {
            get
            {
                return "Set voltage";
            }
        }

        /// <summary>
        /// Public backing field. Writing it directly skips PropertyChanged, so the view and
        /// validation only see changes made through InputCurrent.
        /// </summary>
        public string inputCurrent;
        public string InputCurrent
        {
            get
            {
                return inputCurrent;
            }
            set
            {
                inputCurrent = value;
                OnPropertyChanged("InputCurrent");
            }
        }

        private string measuredCurrent;
        public string MeasuredCurrent
        {
            get
            {
                return measuredCurrent;
            }
            set
            {
                measuredCurrent = value;
                OnPropertyChanged("MeasuredCurrent");
            }
        }

         private string programmedCurrent;
        public string ProgrammedCurrent
        {
            get
            {
                return programmedCurrent;
            }
            set
            {
                programmedCurrent = value;
                OnPropertyChanged("ProgrammedCurrent");
            }
        }

        
        public string InputCurrentWatermark
        {
            get
            {
                return "Set current";
            }
        }

        private bool output;
        /// <summary>
        /// Current on/off state as last read from the unit. OutputStateChangedExecute reads it to
        /// decide which command to send.
        /// </summary>
        public bool Output
        {
            get
            {
                return output;
            }
            set
            {
                output = value;
                OnPropertyChanged("Output");
            }
        }

        private bool outputEnable;

        /// <summary>
        /// Locks the output toggle. It is false after every reset and while an on/off command is
        /// pending, and true after connection setup and after each answer.
        /// </summary>
        public bool OutputEnable
        {
            get
            {
                return outputEnable;
            }
            set
            {
                outputEnable = value;
                OnPropertyChanged("OutputEnable");
            }
        }

        private bool outputCCMode;

        /// <summary>
        /// Setting any mode flag to true clears the other three, so at most one of them stays true.
        /// Setting a flag to false touches only that flag, so all four can be false, as
        /// InitialControlProperties leaves them. The nested setters receive false and so do not
        /// cascade further.
        /// </summary>
        public bool OutputCCMode
        {
            get
            {
                return outputCCMode;
            }
            set
            {
                outputCCMode = value;
                if(value)
                {
                    OutputCVMode = false;
                    OutputCPMode = false;
                    OutputOFFMode = false;
                }
                OnPropertyChanged("OutputCCMode");
            }
        }


        private bool outputCVMode;

        public bool OutputCVMode
        {
            get
            {
                return outputCVMode;
            }
            set
            {
                outputCVMode = value;
                if (value)
                {
                    OutputCCMode = false;
                    OutputCPMode = false;
                    OutputOFFMode = false;
                }
                OnPropertyChanged("OutputCVMode");
            }
        }

        private bool outputCPMode;

        public bool OutputCPMode
        {
            get
            {
                return outputCPMode;
            }
            set
            {
                outputCPMode = value;
                if (value)
                {
                    OutputCVMode = false;
                    OutputCCMode = false;
                    OutputOFFMode = false;
                }
                OnPropertyChanged("OutputCPMode");
            }
        }

        private bool outputOFFMode;

        public bool OutputOFFMode
        {
            get
            {
                return outputOFFMode;
            }
            set
            {
                outputOFFMode = value;
                if (value)
                {
                    OutputCVMode = false;
                    OutputCCMode = false;
                    OutputCPMode = false;
                }
                OnPropertyChanged("OutputOFFMode");
            }
        }

        #endregion

        #region Protection

        private string inputOVP;
        public string InputOVP
        {
            get
            {
                return inputOVP;
            }
            set
            {
                inputOVP = value;
                OnPropertyChanged("InputOVP");
            }
        }

         private string progOVP;
        public string ProgOVP
        {
            get
            {
                return progOVP;
            }
            set
            {
                progOVP = value;
                OnPropertyChanged("ProgOVP");
            }
        }


        public string InputOVPWatermark
        {
            get
            {
                return "Set OVP";
            }
        }

        private bool uVP;

        /// <summary>
        /// Read by UVPExecute; UpdateUVP sets it from "on"/"1" and "off"/"0" answers.
        /// </summary>
        public bool UVP
        {
            get
            {
                return uVP;
            }
            set
            {
                uVP = value;
                OnPropertyChanged("UVP");
            }
        }

        private bool uVPEnable;

        /// <summary>
        /// UVPExecute clears it and IsSetVOLTagePROTectionLOWSTATeAccepted restores it after any
        /// answer, so the switch stays locked while a request is pending.
        /// </summary>
        public bool UVPEnable
        {
            get
            {
                return uVPEnable;
            }
            set
            {
                uVPEnable = value;
                OnPropertyChanged("UVPEnable");
            }
        }

        private string inputUVL;
        public string InputUVL
        {
            get
            {
                return inputUVL;
            }
            set
            {
                inputUVL = value;
                OnPropertyChanged("InputUVL");
            }
        }

         private string progUVL;
        public string ProgUVL
        {
            get
            {
                return progUVL;
            }
            set
            {
                progUVL = value;
                OnPropertyChanged("ProgUVL");
            }
        }

        public string InputUVLWatermark
        {
            get
            {
                return "Set UVL";
            }
        }

        private bool foldbackCCMode;

        /// <summary>
        /// Unlike the output-mode flags, the foldback flags do not clear each other in their
        /// setters.
        /// </summary>
        public bool FoldbackCCMode
        {
            get
            {
                return foldbackCCMode;
            }
            set
            {
                foldbackCCMode = value;
                OnPropertyChanged("FoldbackCCMode");
            }
        }


        private bool foldbackCCModeEnable;

        public bool FoldbackCCModeEnable
        {
            get
            {
                return foldbackCCModeEnable;
            }
            set
            {
                foldbackCCModeEnable = value;
                OnPropertyChanged("FoldbackCCModeEnable");
            }
        }

        private bool foldbackCVMode;

        public bool FoldbackCVMode
        {
            get
            {
                return foldbackCVMode;
            }
            set
            {
                foldbackCVMode = value;
                OnPropertyChanged("FoldbackCVMode");
            }
        }


        private bool foldbackCVModeEnable;

        public bool FoldbackCVModeEnable
        {
            get
            {
                return foldbackCVModeEnable;
            }
            set
            {
                foldbackCVModeEnable = value;
                OnPropertyChanged("FoldbackCVModeEnable");
            }
        }

        private bool foldbackOFFMode;

        public bool FoldbackOFFMode
        {
            get
            {
                return foldbackOFFMode;
            }
            set
            {
                foldbackOFFMode = value;
                OnPropertyChanged("FoldbackOFFMode");
            }
        }

        private bool foldbackOFFModeEnable;

        public bool FoldbackOFFModeEnable
        {
            get
            {
                return foldbackOFFModeEnable;
            }
            set
            {
                foldbackOFFModeEnable = value;
                OnPropertyChanged("FoldbackOFFModeEnable");
            }
        }
        private Visibility uVPVisibility;

        /// <summary>
        /// InitialProtectionClass sets it to Visible on every reset; derived classes may change it
        /// afterwards.
        /// </summary>
        public Visibility UVPVisibility
        {
            get
            {
                return uVPVisibility;
            }
            set
            {
                uVPVisibility = value;
                OnPropertyChanged("UVPVisibility");
            }
        }

        private string uVLTitle;

        public string UVLTitle
        {
            get
            {
                return uVLTitle;
            }
            set
            {
                uVLTitle = value;
                OnPropertyChanged("UVLTitle");
            }
        }

        private string foldbackOffToolTip;

        /// <summary>
        /// Built by InitialProtectionClass from the two shared foldback sentences plus the OFF
        /// line.
        /// </summary>
        public string FoldbackOffToolTip
        {
            get
            {
                return foldbackOffToolTip;
            }
            set
            {
                foldbackOffToolTip = value;
                OnPropertyChanged("FoldbackOffToolTip");
            }
        }

        private string foldbackCVToolTip;

        public string FoldbackCVToolTip
        {
            get
            {
                return foldbackCVToolTip;
            }
            set
            {
                foldbackCVToolTip = value;
                OnPropertyChanged("FoldbackCVToolTip");
            }
        }

        private string foldbackCCToolTip;

        public string FoldbackCCToolTip
        {
            get
            {
                return foldbackCCToolTip;
            }
            set
            {
                foldbackCCToolTip = value;
                OnPropertyChanged("FoldbackCCToolTip");
            }
        }

        #endregion

        #endregion
       
        #region CommonMethods

        /// <summary>
        /// Command language, read once from DeviceProperties in the constructor. Validation uses it
        /// to allow the max/min keywords. A language change reported by the device goes to
        /// FireOnLanguageChangedEvent and ends in OnError; this field is not updated.
        /// </summary>
        protected Products.Enums.ELanguage Language;
        /// <summary>
        /// Gate for polling: UpdateUnit sends only while it is true and sets it to false before
        /// sending. Among the shown answer callbacks, only UpdateOutputState and UpdateProgOVP set
        /// it back. Each tab batch therefore needs one of those queries, or no batch is sent after
        /// the first. Resets and OnError also set it to true.
        /// </summary>
        protected bool HasAllQueriesReceived;
        protected IDCProgramming programming;

        /// <summary>
        /// Wraps an optional answer callback in a new MessageOptions. Each call returns a separate
        /// object, so setting PreDelay or Priority on one affects no other message.
        /// </summary>
        protected MessageOptions GetNonInteractiveMsgOptin(ReceivedMessageCallback callback = null)
        {
            return new MessageOptions(callback) ;
        }

        /// <summary>
        /// Shared handler for fatal errors and language changes. It shows the failed overlay with
        /// the reconnect button, releases the access object, resets the view state and reopens the
        /// poll gate so a later reconnection can poll.
        /// </summary>
        private void OnError()
        {
            Status = EUnitStatus.ConnectionFailed;
            LoadingDelay(EUnitStatus.ConnectionFailed);
            ClearManager();
            ShutDownUnit();
            HasAllQueriesReceived = true;
        }
        private void ClearManager()
        {
            // Manager is set to null only when AccessHelper.Remove returns false. When Remove
            // returns true the reference is kept.
            if (Manager != null)
            {
                if (!AccessHelper.Remove(Manager.Key))
                {
                    Manager = null;
                }
            }
        }
        /// <summary>
        /// Single-message path used by user actions. It adds the select message when one is needed,
        /// sets priority 0 on every message in the batch including the select message, and sends
        /// them together so the select goes first.
        /// </summary>
        protected void SendMessage(ISendMessage message)
        {
            IEnumerable<ISendMessage> cmds = EncapsulateWithAddress(message);
            foreach (var cmd in cmds)
            {
                cmd.SetPriority(0);
            }

            Programming.SendMultiManualMessages(cmds);
        }
        private IEnumerable<ISendMessage> EncapsulateWithAddress(IEnumerable<ISendMessage> messages)
        {
            var list = new List<ISendMessage>();
            // On any interface other than LAN the unit is chosen by address, so an
            // instrument-select message built from Address goes first. Example: Address 6 on a
            // non-LAN link turns [q1, q2] into [select "6", q1, q2]; over LAN the batch is
            // returned as given.
            if (DeviceProperties.Interface != Products.Enums.EInterface.LAN)
            {
                string actualAddress = Address.ToString();
                MessageOptions options = GetNonInteractiveMsgOptin();
                if (Product.GetSeries() == Products.Enums.ESeries.Genesys)
                {
                    // The PreDelay is set only on the select message of the series compared above.
                    options.PreDelay = GENSeriesDelay;
                }

                ISendMessage SelectInstrument = Programming.GetSetINSTrumentNSELectMessage(actualAddress, options);
                // Insert at index 0 into the empty list works like Add; either way the select
                // message ends up first.
                list.Insert(0, SelectInstrument);
            }
            list.AddRange(messages);
            return list;
        }
        /// <summary>
        /// Same construction as the sequence overload, for a single message.
        /// </summary>
        private IEnumerable<ISendMessage> EncapsulateWithAddress(ISendMessage message)
        {
            var list = new List<ISendMessage>();
            if (DeviceProperties.Interface != Products.Enums.EInterface.LAN)
            {

                string actualAddress = Address.ToString();
                MessageOptions options = GetNonInteractiveMsgOptin();
                if (Product.GetSeries() == Products.Enums.ESeries.Genesys)
                {
                    options.PreDelay = GENSeriesDelay;
                }

                ISendMessage SelectInstrument = Programming.GetSetINSTrumentNSELectMessage(actualAddress, options);
                list.Insert(0, SelectInstrument);
            }
            list.Add(message);
            return list;
        }
        /// <summary>
        /// Loading delay while connection. Unit status events: "Connecting", "Disconnecting", "Reconnecting", "Suspend" and "ConnectionFailed" and "Connected".
        /// </summary>
        private void LoadingDelay(EUnitStatus backgroundStatus)
        {
            // Every call first resets all overlay properties to their connected state and then
            // adjusts them, so it defines the whole overlay whatever the previous state was.
            // Example: ConnectionFailed blurs and locks the workspace, hides the progress bar
            // again, and shows the enabled reconnect button titled "Connection Failed".
            SynchronizeDispatcher.InvokeDispatcher(() =>
            {
                ReconnectionEnabled = false;
                ReconnectionVisibility = Visibility.Hidden;
                ProgressBarViewVisibility = Visibility.Hidden;
                BlurScreen = 0;
                UnitWorkspaceIsEnabled = true;

                // Any status other than Connected blurs and locks the workspace, including
                // statuses with no case below such as Disconnected. Such statuses leave
                // ConnectionTitle as it was.
                if (backgroundStatus != EUnitStatus.Connected)
                {
                    BlurScreen = 10;
                    UnitWorkspaceIsEnabled = false;
                    ProgressBarViewVisibility = Visibility.Visible;
                }

                switch (backgroundStatus)
                {
                    case EUnitStatus.Connecting:
                        ConnectionTitle = ConnectionMessage;
                        break;
                    case EUnitStatus.Disconnecting:
                        ConnectionTitle = DisconnectionMessage;
                        break;
                    // Reconnecting enables the reconnect command but leaves its button hidden.
                    case EUnitStatus.Reconnecting:
                        ReconnectionEnabled = true;
                        ConnectionTitle = ReconnectionMessage;
                        break;
                    case EUnitStatus.Suspend:
                        ConnectionTitle = PausedMessage;
                        break;
                    case EUnitStatus.ConnectionFailed:
                        // The failed state shows only the reconnect button, so the progress bar
                        // shown just above is hidden again.
                        ProgressBarViewVisibility = Visibility.Hidden;
                        ReconnectionEnabled = true;
                        ReconnectionVisibility = Visibility.Visible;
                        ConnectionTitle = ConnectionFailedMessage;
                        break;
                    case EUnitStatus.Connected:
                        ConnectionTitle = string.Empty;
                        break;
                }
            });
        }
        private void UpdateUnit()
        {
            // Runs on the timer's thread. The gate is closed before sending, so any tick that
            // arrives while answers are still outstanding sends nothing.
            if (HasAllQueriesReceived)
            {
                if (Status == EUnitStatus.Connected)
                {
                    HasAllQueriesReceived = false;
                    // UpdateValues must already be chosen by InitialTimerQueries. Unlike
                    // SendMessage, this path leaves the messages' priorities as the tab callbacks
                    // set them.
                    IEnumerable<ISendMessage> Operations = UpdateValues();
                    Programming.SendMultiManualMessages(EncapsulateWithAddress(Operations));
                }
            }
        }
        private void InitialTimerQueries()
        {
            // Called on connect and on tab change to choose which abstract callback builds the
            // poll batches.
            if (SelectedTab == 0)
            {
                UpdateValues = FirstTabTimerCallback;
            }
            else if (SelectedTab == 1)
            {
                UpdateValues = SecondTabTimerCallback;
            }
            else if (SelectedTab == 2)
            {
                UpdateValues = ThirdTabTimerCallback;
            }
        }
        private void InitialFaultsProperties()
        {
            // Each setter also hides its line, because the text is empty.
            FirstMessage = string.Empty;
            SecondMessage = string.Empty;
            ThirdMessage = string.Empty;
        }

        private delegate IEnumerable<ISendMessage> UpdateDelegate();

        /// <summary>
        /// Each returns the queries for one tab, with their answer callbacks attached. The base
        /// class puts the select message in front and sends the batch on every tick that passes the
        /// HasAllQueriesReceived gate.
        /// </summary>
        protected abstract IEnumerable<ISendMessage> FirstTabTimerCallback();
        protected abstract IEnumerable<ISendMessage> SecondTabTimerCallback();
        protected abstract IEnumerable<ISendMessage> ThirdTabTimerCallback();

        protected virtual void InitialClass()
        {
            // Full reset used at construction, on connect and by ShutDownUnit. It reopens the poll
            // gate, clears faults and protection state, locks the output toggle and clears the
            // control values. AddValidationDelegate runs on each call. Overrides should call the
            // base so these resets still happen.
            HasAllQueriesReceived = true;
            IsChangeOutputStateCommandSent = false;
            InitialFaultsProperties();
            InitialProtectionClass();
            InitialControl();
            AddValidationDelegate(Validation);
        }

        protected virtual IEnumerable<ISendMessage> SendOnceWhenConnected()
        {
            // The default sends nothing; SendInitializedQueriesWhenConnected skips sending when
            // the result is empty.
            return new List<ISendMessage>();
        }

        protected virtual void InitialzeOnceWhenConnected()
        {
            // Connect runs this after InitialClass, because InitialClass empties these limits.
            // Reading Product requires Manager to be set. The minimums are fixed at "0" rather
            // than queried.
            MaxVoltage = Product.GetMaxVoltage();
            MinVoltage = 0.ToString();
            MaxCurrent = Product.GetMaxCurrent();
            MinCurrent = 0.ToString();
            OutputEnable = true;
        }
        private void SendInitializedQueriesWhenConnected()
        {
            IEnumerable<ISendMessage> queriesOnce = SendOnceWhenConnected();
            // Count() enumerates the sequence once before it is wrapped and sent, so a lazily
            // generated sequence is produced twice.
            if (queriesOnce.Count() > 0)
            {
                queriesOnce = EncapsulateWithAddress(queriesOnce);
                Programming.SendMultiManualMessages(queriesOnce);
            }
        }

        /// <summary>
        /// Returns true once an access object is obtained and the unit is set up. Any exception
        /// from GetDeviceAccess counts as failure. Polling does not start here; StartSyncData does
        /// that.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> Connect()
        {
            IDeviceAccess deviceAccess = null;

            try
            {
                deviceAccess = await AccessHelper.GetDeviceAccess(Address, DeviceProperties, false);
            }
            catch { deviceAccess = null; }

            if (deviceAccess != null)
            {
                Manager = deviceAccess;
                // Removing before adding keeps at most one subscription of each handler on this
                // access object, even if Connect runs again for the same object.
                Manager.FatalError -= FireOnFatalError;
                Manager.FatalError += FireOnFatalError;
                Manager.Programming.LanguageChangedEvent -= FireOnLanguageChangedEvent;
                Manager.Programming.LanguageChangedEvent += FireOnLanguageChangedEvent;
                // Order matters. InitialClass clears the limits and locks the toggle, and
                // InitialTimerQueries reads SelectedTab. The overlay and Status then switch to
                // connected, and only after that are the limits read and the one-time queries
                // sent.
                InitialClass();
                InitialTimerQueries();
                LoadingDelay(EUnitStatus.Connected);
                Status = EUnitStatus.Connected;
                InitialzeOnceWhenConnected();
                SendInitializedQueriesWhenConnected();
                return true;
            }
            else
            {
                // The failure path resets the view, marks the unit failed and shows the reconnect
                // button. Manager keeps whatever value it had before.
                ShutDownUnit();
                Status = EUnitStatus.ConnectionFailed;
                LoadingDelay(EUnitStatus.ConnectionFailed);
                return false;
            }
        }

        #endregion

        #region ControlMethods

        private void InitialControl()
        {
            InitialControlMembers();
            InitialControlProperties();
            InitialControlInputs();
        }

        private void InitialControlProperties()
        {
            // OutputEnable stays false until InitialzeOnceWhenConnected sets it, so the output
            // toggle is locked while disconnected. Setting the mode flags to false triggers no
            // cross-clearing.
            OutputEnable = false;
            Output = false;
            OutputOFFMode = false;
            OutputCCMode = false;
            OutputCVMode = false;
            OutputCPMode = false;
        }

        private void InitialControlMembers()
        {
            MaxVoltage = string.Empty;
            MinVoltage = string.Empty;
            MaxCurrent = string.Empty;
            MinCurrent = string.Empty;
        }
        private void InitialControlInputs()
        {
            InputVoltage = string.Empty;
            InputCurrent = string.Empty;
            MeasuredVoltage = string.Empty;
            MeasuredCurrent = string.Empty;
            ProgrammedVoltage = string.Empty;
            ProgrammedCurrent = string.Empty;
        }
        private void InitialProtectionClass()
        {
            // Init properties
            UVLTitle = UVPUVLInputTitle;
            // Every foldback tooltip starts with the same two sentences, followed by its own mode
            // line.
            FoldbackOffToolTip = FoldbackFirstMessage + FoldbackSecondMessage + FoldbackOffMessage;
            FoldbackCCToolTip = FoldbackFirstMessage + FoldbackSecondMessage + FoldbackCCMessage;
            FoldbackCVToolTip = FoldbackFirstMessage + FoldbackSecondMessage + FoldbackCVMessage;
            UVPVisibility = Visibility.Visible;
            // The enables are set before the members and inputs are reset; none of these steps
            // depends on another.
            InitialProtectionEnablesProperties();
            InitialrotectionMembers();
            InitialProtectionInputs();
        }
        private void InitialProtectionEnablesProperties()
        {
            FoldbackOFFModeEnable = true;
            FoldbackCCModeEnable = true;
            FoldbackCVModeEnable = true;
            UVPEnable = true;
        }
        private void InitialProtectionInputs() 
        {
            InputOVP     = string.Empty;
            ProgOVP      = string.Empty;
            InputUVL     = string.Empty;
            ProgUVL      = string.Empty;
        }
        private void InitialrotectionMembers()
        {
            OVPMax = string.Empty;
            OVPMin = string.Empty;
            UVLMax = string.Empty;
            UVLMin = string.Empty;
            // Also reopens the poll gate, as InitialClass does.
            HasAllQueriesReceived = true;
        }
        #endregion

        #region Commands

        private ICommand loadedCommand;

        public ICommand LoadedCommand
        {
            get
            {
                // Each command is created on first read and cached, so every binding gets the same
                // instance; the same pattern repeats for the commands below.
                if (loadedCommand == null)
                {
                    loadedCommand = new RelayCommand(LoadedExecute);
                }
                return loadedCommand;
            }
        }

        private void LoadedExecute(object a)
        {
            // Turns on fault display; UpdateFaults ignores registers until this has run.
            IsLoaded = true;
        }

        private ICommand tabSelectionChangedCommand;
        public ICommand TabSelectionChangedCommand
        {
            get
            {
                if (tabSelectionChangedCommand == null)
                {
                    tabSelectionChangedCommand = new RelayCommand(TabSelectionChangedExecute);
                }
                return tabSelectionChangedCommand;
            }
        }

        private void TabSelectionChangedExecute(object a)
        {
            // Relies on SelectedTab already holding the new index when the command runs. The next
            // tick then builds that tab's batch.
            InitialTimerQueries();
        }

        private ICommand removeUnitCommand;
        public ICommand RemoveUnitCommand
        {
            get
            {
                if (removeUnitCommand == null)
                {
                    removeUnitCommand = new RelayCommand(RemoveUnitExecute);
                }
                return removeUnitCommand;
            }
        }
        private void RemoveUnitExecute(object a)
        {
            // The timer stops before UpdateValues is nulled, so a later tick does not reach
            // UpdateUnit with no builder. Status is left unchanged. The Close flag in the event
            // tells the subscriber this unit is going away.
            LoadingDelay(EUnitStatus.Disconnecting);
            StopSyncData();
            UpdateValues = null;
            ShutDownUnit();
            PublishUnitStatusEvent(new UnitStatusEventArgs()
            {
                Close = true
            });
        }
        private ICommand tryReconnectionCommand;
        public ICommand TryReconnectionCommand
        {
            get
            {
                if (tryReconnectionCommand == null)
                {
                    tryReconnectionCommand = new RelayCommand(TryReconnectionExecute);
                }
                return tryReconnectionCommand;
            }
        }

        /// <summary>
        /// async void command handler. Connect already marks a failure and shows the failed
        /// overlay; this repeats that when Connect returns false. On success only the Reconnected
        /// event is published here.
        /// </summary>
        private async void TryReconnectionExecute(object _)
        {
            Status = EUnitStatus.Reconnecting;
            LoadingDelay(Status); 
            bool succeeded = await Connect();            
            if (!succeeded)
            {
                Status = EUnitStatus.ConnectionFailed;
                LoadingDelay(Status);
            }
            else
            {
                PublishUnitStatusEvent(new UnitStatusEventArgs()
                {
                    Reconnected = true
                });
            }
        }

        private ICommand outputStateChangedCommand;

        public ICommand OutputStateChangedCommand
        {
            get
            {
                if (outputStateChangedCommand == null)
                {
                    outputStateChangedCommand = new RelayCommand(OutputStateChangedExecute);
                }
                return outputStateChangedCommand;
            }
        }

        private void OutputStateChangedExecute(object a)
        {
            // Toggles the output: when Output is false it sends on, otherwise off. The toggle
            // stays locked and the pending flag set until IsSetOUTPutAccepted runs, so a poll
            // answer read before the change cannot flip Output back.
            OutputEnable = false;
            IsChangeOutputStateCommandSent = true;
            MessageOptions options = GetNonInteractiveMsgOptin(IsSetOUTPutAccepted);
            options.Priority = 0;
            if (!Output)
            {
                SendMessage(Programming.GetSetOUTPutMessage(On, options));
            }
            else
            {
                SendMessage(Programming.GetSetOUTPutMessage(Off, options));
            }
        }
        private void IsSetOUTPutAccepted(IReceivedMessage Answer)
        {
            // Clears the pending flag and unlocks the toggle for any answer, accepted or not,
            // including null. Only an accepted set triggers fresh queries of the output state and
            // mode, whose callbacks update Output and the mode flags.
            IsChangeOutputStateCommandSent = false;
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage Ans)
                {
                    if (Ans.IsCommandAccepted())
                    {
                        SendMessage(Programming.GetQueryOUTPutMessage(GetNonInteractiveMsgOptin(UpdateOutputState)));
                        SendMessage(Programming.GetQueryOUTPutMODEMessage(GetNonInteractiveMsgOptin(UpdateOutputMode)));
                    }
                }
            }
            OutputEnable = true;
        }

        private ICommand setVoltageCommand;

        public ICommand SetVoltageCommand
        {
            get
            {
                if (setVoltageCommand == null)
                {
                    setVoltageCommand = new RelayCommand(SetVoltageExecute);
                }
                return setVoltageCommand;
            }
        }

        private void SetVoltageExecute(object a)
        {
            // Sends the InputVoltage text unchanged, so keywords that Validation allows, such as
            // "max", reach the device exactly as typed.
            SendMessage(Programming.GetSetVOLTageMessage(InputVoltage, GetNonInteractiveMsgOptin(IsSetVOLTageAccepted)));
        }

        private void IsSetVOLTageAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage Ans)
                {
                    if (Ans.IsCommandAccepted())
                    {

                    }
                    else
                    {

                    }
                }
            }
        }

        private bool IsVoltageInAcceptedRange(double Voltage)
        {
            // Both limits must parse, and the range includes its ends. Example: with "0" and "60",
            // 0 and 60 pass and 60.1 fails. An empty MaxVoltage makes the result false.
            if (double.TryParse(MaxVoltage, out double max))
            {
                if (max >= Voltage)
                {
                    if (double.TryParse(MinVoltage, out double min))
                    {
                        if (min <= Voltage)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }


        private ICommand setCurrentCommand;

        public ICommand SetCurrentCommand
        {
            get
            {
                if (setCurrentCommand == null)
                {
                    setCurrentCommand = new RelayCommand(SetCurrentExecute);
                }
                return setCurrentCommand;
            }
        }

        /// <summary>
        /// Protected so derived classes can reuse it; it sends the InputCurrent text unchanged.
        /// </summary>
        protected void SetCurrentExecute(object a)
        {
            SendMessage(Programming.GetSetCURRentMessage(InputCurrent, GetNonInteractiveMsgOptin(IsSetCURRentAccepted)));
        }

        private void IsSetCURRentAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage Ans)
                {
                    if (Ans.IsCommandAccepted())
                    {

                    }
                    else
                    {

                    }
                }
            }
        }

        private bool IsCurrentInAcceptedRange(double Value)
        {
            // Range from 0 to MaxCurrent, ends included. Example: with MaxCurrent "10", 10 passes
            // and -0.1 fails. MinCurrent is not read.
            if (double.TryParse(MaxCurrent, out double max))
            {
                if (max >= Value)
                {
                    if (0 <= Value)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private ICommand setOVPCommand;

        public ICommand SetOVPCommand
        {
            get
            {
                if (setOVPCommand == null)
                {
                    setOVPCommand = new RelayCommand(SetOVPExecute);
                }
                return setOVPCommand;
            }
        }

        private void SetOVPExecute(object a)
        {
        }

        private void IsOVPAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage Ans)
                {
                    if (Ans.IsCommandAccepted())
                    {

                    }
                    else
                    {

                    }
                }
            }
        }

        private ICommand uVPCommand;

        public virtual ICommand UVPCommand
        {
            get
            {
                if (uVPCommand == null)
                {
                    uVPCommand = new RelayCommand(UVPExecute);
                }
                return uVPCommand;
            }
        }

        protected virtual void UVPExecute(object a)
        {
            UVPEnable = false;
            if (!UVP)
            {                
            }
            else
            {
            }
          
        }

        protected virtual void IsSetVOLTagePROTectionLOWSTATeAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage Ans)
                {
                    if (Ans.IsCommandAccepted())
                    {

                    }
                    else
                    {

                    }
                }
            }
            // Unlocks the UVP switch after any answer, accepted or not, and even for null.
            // Overrides should keep this final step, because UVPExecute relies on it.
            UVPEnable = true;
        }


        private ICommand setUVLCommand;
        public virtual ICommand SetUVLCommand
        {
            get
            {
                if (setUVLCommand == null)
                {
                    setUVLCommand = new RelayCommand(SetUVLExecute);
                }
                return setUVLCommand;
            }
        }

        protected virtual void SetUVLExecute(object a)
        {
        }

        protected virtual void IsSetVOLTagePROTectionLOWLEVelAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage Ans)
                {
                    if (Ans.IsCommandAccepted())
                    {

                    }
                    else
                    {

                    }
                }
            }
        }


        private ICommand foldbackOFFModeChangedCommand;

        public ICommand FoldbackOFFModeChangedCommand
        {
            get
            {
                if (foldbackOFFModeChangedCommand == null)
                {
                    foldbackOFFModeChangedCommand = new RelayCommand(FoldbackOFFModeChangedExecute);
                }
                return foldbackOFFModeChangedCommand;
            }
        }

        private void FoldbackOFFModeChangedExecute(object a)
        {
        }

        private ICommand foldbackCCModeChangedCommand;

        public ICommand FoldbackCCModeChangedCommand
        {
            get
            {
                if (foldbackCCModeChangedCommand == null)
                {
                    foldbackCCModeChangedCommand = new RelayCommand(FoldbackCCModeChangedExecute);
                }
                return foldbackCCModeChangedCommand;
            }
        }

        private void FoldbackCCModeChangedExecute(object a)
        {
        }

        private ICommand foldbackCVModeChangedCommand;

        public ICommand FoldbackCVModeChangedCommand
        {
            get
            {
                if (foldbackCVModeChangedCommand == null)
                {
                    foldbackCVModeChangedCommand = new RelayCommand(FoldbackCVModeChangedExecute);
                }
                return foldbackCVModeChangedCommand;
            }
        }

        private void FoldbackCVModeChangedExecute(object a)
        {
        }

        private void IsSetOUTPutPROTectionFOLDbackAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage Ans)
                {
                    if (Ans.IsCommandAccepted())
                    {

                    }
                    else
                    {

                    }
                }
            }
        }

        private ICommand openMainConnectionCommand;

        public ICommand OpenMainConnectionCommand
        {
            get
            {
                if (openMainConnectionCommand == null)
                {
                    openMainConnectionCommand = new RelayCommand(OpenMainConectionExecute);
                }
                return openMainConnectionCommand;
            }
        }

        /// <summary>
        /// Stop automatic srefresh operation
        /// </summary>
        private void OpenMainConectionExecute(object a)
        {
            // Hands the unit to the main connection. Polling stops and the view resets without the
            // Disconnecting overlay that RemoveUnitExecute shows, then the UseMainConnecion flag
            // is published.
            StopSyncData();
            UpdateValues = null;
            ShutDownUnit();
            PublishUnitStatusEvent(new UnitStatusEventArgs()
            {
                UseMainConnecion = true
            });
        }

        protected void UpdateOutputState(IReceivedMessage Answer)
        {
            // Accepts "on"/"1" and "off"/"0" in any case; other answers leave Output alone. It
            // reopens the poll gate for every answer, even a rejected or non-query one, which is
            // why a tab batch can end with it.
            if (Answer is ReceivedQueryMessage Ans)
            {
                if (Ans.IsCommandAccepted())
                {
                    if (!IsChangeOutputStateCommandSent)
                    {
                        string Value = Ans.GetAnswer();
                        if (Value != null)
                        {
                            Value = Value.ToLower();
                            if (Value == On || Value == One)
                            {
                                Output = true;
                            }
                            else if (Value == Off || Value == Zero)
                            {
                                Output = false;
                            }
                        }
                    }
                }
            }

            HasAllQueriesReceived = true;
        }
        protected void UpdateOutputMode(IReceivedMessage Answer)
        {
            // Maps the lowercase text answers off, cv, cc and cp. Numeric or unknown answers leave
            // the flags unchanged. Each true assignment clears the other three through the
            // setters.
            if (Answer is ReceivedQueryMessage Ans)
            {
                if (Ans.IsCommandAccepted())
                {
                    string Value = Ans.GetAnswer();
                    if (Value != null)
                    {
                        Value = Value.ToLower();
                        if (Value == OutputOFFModeByTxt)
                        {
                            OutputOFFMode = true;
                        }
                        else if (Value == OutputCVModeByTxt)
                        {
                            OutputCVMode = true;
                        }
                        else if (Value == OutputCCModeByTxt)
                        {
                            OutputCCMode = true;
                        }
                        else if (Value == OutputCPModeByTxt)
                        {
                            OutputCPMode = true;
                        }
                    }
                }
            }
        }

        protected void UpdateProgCurrent(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage Ans)
            {
                if (Ans.IsCommandAccepted())
                {
                    string Value = Ans.GetAnswer();
                    if (!string.IsNullOrEmpty(Value))
                    {
                        // The answer is stored as its original text, and only when it parses as a
                        // number under the current culture. For example "12.500" is shown as
                        // "12.500", while "ERR" is ignored. The three readbacks below follow the
                        // same rule.
                        if (double.TryParse(Value, out double Num))
                        {
                            ProgrammedCurrent = Value;
                        }
                    }
                }
            }
        }

        protected void UpdateMeasuredCurrent(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage Ans)
            {
                if (Ans.IsCommandAccepted())
                {
                    string Value = Ans.GetAnswer();
                    if (!string.IsNullOrEmpty(Value))
                    {
                        if (double.TryParse(Value, out double Num))
                        {
                                 MeasuredCurrent = Value;
                        }
                    }
                }
            }
        }

        protected void UpdateProgVoltage(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage Ans)
            {
                if (Ans.IsCommandAccepted())
                {
                    string Value = Ans.GetAnswer();
                    if (!string.IsNullOrEmpty(Value))
                    {
                        if (double.TryParse(Value, out double Num))
                        {
                            ProgrammedVoltage = Value;
                        }
                    }
                }
            }
        }

        protected void UpdateMeasuredVoltage(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage Ans)
            {
                if (Ans.IsCommandAccepted())
                {
                    string Value = Ans.GetAnswer();
                    if (!string.IsNullOrEmpty(Value))
                    {
                        if (double.TryParse(Value, out double Num))
                        {
                            MeasuredVoltage = Value;
                        }
                    }
                }
            }
        }

        protected void UpdateProgOVP(IReceivedMessage Answer)
        {
            // Does not check IsCommandAccepted. ProgOVP changes only when its numeric value
            // differs or it is not a number yet, so "5.00" after "5.0" keeps the shown text and
            // raises no change. The poll gate reopens for every answer.
            if (Answer is ReceivedQueryMessage Ans)
            {
                string Value = Ans.GetAnswer();
                if (double.TryParse(Value, out double Num))
                {
                    
                        if (double.TryParse(ProgOVP, out double OVP))
                        {
                            if (OVP != Num)
                            {
                                ProgOVP = Value;
                            }
                        }
                        else
                        {
                            ProgOVP = Value;
                        }
                    }
                }
            HasAllQueriesReceived = true;
        }

        protected void UpdateOVPMax(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage Ans)
            {
                string Value = Ans.GetAnswer();
                if (double.TryParse(Value, out double Num))
                {
                    // Stores the parsed number re-formatted, so "5.00" becomes "5"; the same
                    // applies to the min and UVL limits below.
                    OVPMax = Num.ToString();                        
                }
            }
        }

        protected void UpdateOVPMin(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage Ans)
            {
                string Value = Ans.GetAnswer();
                if (double.TryParse(Value, out double Num))
                {
                        OVPMin = Num.ToString();                        
                }
            }
        }

        protected void UpdateProgUVL(IReceivedMessage Answer)
        {
            // Same update rule as UpdateProgOVP, but it leaves HasAllQueriesReceived alone.
            if (Answer is ReceivedQueryMessage Ans)
            {
                string Value = Ans.GetAnswer();
                if (double.TryParse(Value, out double Num))
                {
                    
                        if (double.TryParse(ProgUVL, out double UVL))
                        {
                            if (UVL != Num)
                            {
                                ProgUVL = Value;
                            }
                        }
                        else
                        {
                            ProgUVL = Value;
                        }
                    }
                }
            
        }

        protected virtual void UpdateUVP(IReceivedMessage Answer)
        {
            // Same on/1 and off/0 mapping as UpdateOutputState, but without the acceptance check
            // and without reopening the poll gate.
            if (Answer is ReceivedQueryMessage Ans)
            {
                string Value = Ans.GetAnswer();
                if (Value != null)
                {
                    Value = Value.ToLower();
                    if (Value == On || Value == One)
                    {
                        UVP = true;
                    }
                    else if (Value == Off || Value == Zero)
                    {
                        UVP = false;
                    }
                }
            }
        }

        protected void UpdateUVLMax(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage Ans)
            {
                string Value = Ans.GetAnswer();
                if (double.TryParse(Value, out double Num))
                {
                        UVLMax = Num.ToString();
                    
                }
            }
        }

        protected void UpdateUVLMin(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage Ans)
            {
                string Value = Ans.GetAnswer();
                if (double.TryParse(Value, out double Num))
                {                        
                        UVLMin = Num.ToString();                        
                }
            }
        }

        protected virtual void UpdateProgFoldbackMode(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage Ans)
            {
                // Maps off/0, cc/1 and cv/2 to the matching flag, and sets it only when it is
                // false so no redundant change is raised. The other two flags are not cleared here
                // or in their setters.
                string Value = Ans.GetAnswer()?.ToLower();
                if (Value != null)
                {
                    if (Value == FoldbackOFFModeByTxt.ToLower() || Value == Zero)
                    {
                        if (!FoldbackOFFMode)
                        {
                            FoldbackOFFMode = true;
                        }
                    }
                    else if (Value == FoldbackCCModeByTxt.ToLower() || Value == One)
                    {
                        if (!FoldbackCCMode)
                        {
                            FoldbackCCMode = true;
                        }
                    }
                    else if (Value == FoldbackCVModeByTxt.ToLower() || Value == FoldbackCVModeByInt)
                    {
                        if (!FoldbackCVMode)
                        {
                            FoldbackCVMode = true;
                        }
                    }
                }
            }
        }

        

        #endregion
      
        private void FireOnFatalError(object sender, FatalErrorEvent e)
        {
            // Fatal errors raised by the access object end in OnError.
            OnError();
        }
        private void FireOnLanguageChangedEvent(object sender, LanguageChangedEvent e)
        {
            // Unsubscribes first, while Manager is still set, because OnError may clear Manager
            // through ClearManager.
            Manager.Programming.LanguageChangedEvent -= FireOnLanguageChangedEvent;
            OnError();
        }
        /// <summary>
        /// Clean the unit
        /// </summary>
        private void ShutDownUnit()
        {
            // Here shutdown only resets the view state; the timer and Manager are left to the
            // callers.
            InitialClass();
        }
        /// <summary>
        /// Sends Device Status for the static container view
        /// </summary>
        protected void PublishUnitStatusEvent(UnitStatusEventArgs e)
        {
            // The null-conditional invoke makes this a no-op when nothing is attached.
            UnitStatusEvent?.Invoke(this, e);
        }
        /// <summary>
        /// A public delegate field rather than an event, so any holder can replace or invoke it
        /// directly.
        /// </summary>
        public UnitStatusEventHandler UnitStatusEvent;
        #region Fault

        private string firstMessage;

        public string FirstMessage
        {
            get
            {
                return firstMessage;
            }
            set
            {
                firstMessage = value;

                // IsNullOrWhiteSpace already covers empty text; a blank message hides its line.
                // The second and third messages follow the same rule.
                if(string.IsNullOrEmpty(value) || string.IsNullOrWhiteSpace(value))
                {
                    FirstMessageVisibility = Visibility.Hidden;
                }
                else
                {
                    FirstMessageVisibility = Visibility.Visible;
                }
                OnPropertyChanged("FirstMessage");
            }
        }

        private Visibility firstMessageVisibility;

        public Visibility FirstMessageVisibility
        {
            get
            {
                return firstMessageVisibility;
            }
            set
            {
                firstMessageVisibility = value;
                OnPropertyChanged("FirstMessageVisibility");
            }
        }

        private string secondMessage;

        public string SecondMessage
        {
            get
            {
                return secondMessage;
            }
            set
            {
                secondMessage = value;

                if (string.IsNullOrEmpty(value) || string.IsNullOrWhiteSpace(value))
                {
                    SecondMessageVisibility = Visibility.Hidden;
                }
                else
                {
                    SecondMessageVisibility = Visibility.Visible;
                }
                OnPropertyChanged("SecondMessage");
            }
        }

        private Visibility secondMessageVisibility;

        public Visibility SecondMessageVisibility
        {
            get
            {
                return secondMessageVisibility;
            }
            set
            {
                secondMessageVisibility = value;
                OnPropertyChanged("SecondMessageVisibility");
            }
        }

        private string thirdMessage;

        public string ThirdMessage
        {
            get
            {
                return thirdMessage;
            }
            set
            {
                thirdMessage = value;

                if (string.IsNullOrEmpty(value) || string.IsNullOrWhiteSpace(value))
                {
                    ThirdMessageVisibility = Visibility.Hidden;
                }
                else
                {
                    ThirdMessageVisibility = Visibility.Visible;
                }
                OnPropertyChanged("ThirdMessage");
            }
        }

        private Visibility thirdMessageVisibility;

        public Visibility ThirdMessageVisibility
        {
            get
            {
                return thirdMessageVisibility;
            }
            set
            {
                thirdMessageVisibility = value;
                OnPropertyChanged("ThirdMessageVisibility");
            }
        }

        private bool errorBorderAnimation;
        /// <summary>
        /// AddMesasge turns it on when it fills the first slot. RemoveMesasge recomputes it only
        /// when no slot matched.
        /// </summary>
        public bool ErrorBorderAnimation
        {
            get
            {
                return errorBorderAnimation;
            }

            set
            {
                errorBorderAnimation = value;
                OnPropertyChanged("ErrorBorderAnimation");
            }
        }

        protected bool AddMesasge(string Message)
        {
            // Puts a fault into the first empty slot with a timestamp prefix, for example "<now> :
            // X". Slots are checked in order, and a slot that already contains the text ends the
            // search with true. False means all three slots hold other faults. Contains is a
            // substring test, so text that is part of another fault's line counts as present.
            if (string.IsNullOrEmpty(FirstMessage))
            {
                ErrorBorderAnimation = true;
                FirstMessage = DateTime.Now.ToString() + " : " + Message;
                return true;
            }
            else if (FirstMessage.Contains(Message))
            {
                return true;
            }
            else if (string.IsNullOrEmpty(SecondMessage))
            {
                SecondMessage = DateTime.Now.ToString() + " : " + Message;
                return true;
            }
            else if (SecondMessage.Contains(Message))
            {
                return true;
            }
            else if (string.IsNullOrEmpty(ThirdMessage))
            {
                ThirdMessage = DateTime.Now.ToString() + " : " + Message;
                return true;
            }
            else if (ThirdMessage.Contains(Message))
            {
                return true;
            }

            return false;
        }

        protected bool RemoveMesasge(string Message)
        {
            // Removes the first slot containing the text and shifts the later slots up; for
            // example [A, B, C] minus A gives [B, C, empty]. Returns true after a removal. Only
            // when no slot matches is ErrorBorderAnimation recomputed: off when all slots are
            // blank, on otherwise.
            if (!string.IsNullOrEmpty(FirstMessage) && FirstMessage.Contains(Message))
            {
                FirstMessage = SecondMessage;
                SecondMessage = ThirdMessage;
                ThirdMessage = string.Empty;
                return true;
            }
            else if (!string.IsNullOrEmpty(SecondMessage) && SecondMessage.Contains(Message))
            {
                SecondMessage = ThirdMessage;
                ThirdMessage = string.Empty;
                return true;
            }
            else if (!string.IsNullOrEmpty(ThirdMessage) && ThirdMessage.Contains(Message))
            {
                ThirdMessage = string.Empty;
                return true;
            }
            if ((string.IsNullOrEmpty(FirstMessage) || string.IsNullOrWhiteSpace(FirstMessage)) && (string.IsNullOrEmpty(SecondMessage) || string.IsNullOrWhiteSpace(SecondMessage)) && (string.IsNullOrEmpty(ThirdMessage) || string.IsNullOrWhiteSpace(ThirdMessage)))
            {
                ErrorBorderAnimation = false;
            }
            else
            {
                ErrorBorderAnimation = true;
            }
            return false;
        }

        protected void UpdateFaults(int FaultRegister)
        {
            // Each Faults entry pairs a bit number with a message: a set bit adds the message and
            // a clear bit removes it. Example: register 5 (binary 101) with bits 0, 1 and 2 adds
            // the bit 0 and bit 2 messages and removes the bit 1 message. The loop stops at the
            // first add that finds all slots full, so later entries are neither added nor removed
            // on that pass.
            if (IsLoaded)
            {
                try
                {
                    foreach (var CurrentFault in Faults)
                    {
                        int bitNumber = CurrentFault.Item1;
                        // C# uses only the low five bits of an int shift count, so bit numbers
                        // must be 0 to 31; 32 would test bit 0 again.
                        int integerBitMask = 1 << bitNumber;
                        string Warning = CurrentFault.Item2;
                        if ((FaultRegister & integerBitMask) != 0)
                        {
                            bool Result = AddMesasge(Warning);
                            if (!Result)
                            {
                                break;
                            }
                        }
                        else
                        {
                            RemoveMesasge(Warning);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from the fault table or message updates is logged, and the
                    // rest of that pass is skipped.
                    GUILogger.LogToFile(ex, "Failed to updates faults:");
                }
            }
        }

        /// <summary>
        /// Supplied by derived classes. Order matters, because UpdateFaults processes the entries
        /// in sequence and may stop early.
        /// </summary>
        protected abstract IEnumerable<Tuple<int, string>> Faults { get; }

        #endregion
        #endregion
    }

}
