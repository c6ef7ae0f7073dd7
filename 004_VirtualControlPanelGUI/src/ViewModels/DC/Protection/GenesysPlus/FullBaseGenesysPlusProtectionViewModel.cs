/*
 * Adds an undervoltage-limit delay setting and a clear-faults command to the shared Genesys+
 * protection view model. Typed delay text is checked by a validation delegate that is registered
 * once base initialization has finished. The text is sent to the device when the command runs. If
 * the device accepts that set, the delay is queried back so that ProgUVLDelay shows the value the
 * device now holds. Initialization queries the OVP and UVL limits, empties both delay strings and
 * shows the delay box and the clear-faults button. Subclasses override the send and update steps
 * when the device needs a different scale or format.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using FenleVik.WindowsHelpers;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.GUI.ViewModels.Base;
using VirtualControlPanel.UserMessages;

namespace VirtualControlPanel.GUI.ViewModels.DC.Protection.GenesysPlus
{
    #region FullBaseGenesysPlusProtectionViewModel

    internal abstract class FullBaseGenesysPlusProtectionViewModel : BaseGenesysPlusProtectionViewModel
    {
        /// <summary>
        /// Inclusive lower bound for a typed delay: 0.1 passes, 0.09 gets the range warning.
        /// </summary>
        readonly double MinUVLDelay = 0.1;
        /// <summary>
        /// Inclusive upper bound: 25.5 passes, 25.6 gets the range warning.
        /// </summary>
        readonly double MaxUVLDelay = 25.5;
        private ICommand setUVLDelayCommand;
        private ICommand clearFaultsCommand;
        private string inputUVLDelay;
        private string progUVLDelay;
        private Visibility uVLDelayVisibility;
        private Visibility clearFaultsVisibility;

        public FullBaseGenesysPlusProtectionViewModel()
            : base()
        {
        }

        /// <summary>
        /// Validation rule for the InputUVLDelay column only; every other column name returns null,
        /// meaning valid. It returns the warning text to show, or null when the input is
        /// acceptable.
        /// </summary>
        private string Validation(string columnName)
        {
            if (columnName == "InputUVLDelay")
            {
                // If no input, skip validation
                if (string.IsNullOrEmpty(this.InputUVLDelay))
                {
                    // Empty input is treated as valid so a cleared box shows no warning.
                    return null;
                }
                // Don't do validation when in Max or Min
                else if (this.InputUVLDelay?.ToLower() == MaxParameterPrefix
                    || this.InputUVLDelay?.ToLower() == MinParameterPrefix)
                {
                    // The Max and Min keywords are accepted only under SCPI. In any other language
                    // the check falls through to TryParse, which fails on the keyword, so the
                    // NumbersOnlyMessage warning is returned.
                    if (this.Programming.GetLanguage() == VirtualControlPanel.Products.Enums.ELanguage.SCPI)
                    {
                        return null;
                    }
                }

                if (double.TryParse(this.InputUVLDelay, out double d))
                {
                    // Example: "0.05" parses but is below 0.1, so the range warning is returned;
                    // "3" lies within 0.1 to 25.5 and falls through to return null.
                    if (d < MinUVLDelay || d > MaxUVLDelay)
                    {
                        // The bounds are formatted with double.ToString, so the message shows them
                        // in the current culture's number format.
                        return UserWarnings.UVPDelayRangeOf + MinUVLDelay.ToString() + " ~ " + MaxUVLDelay.ToString();
                    }
                }
                else
                {
                    return UserWarnings.NumbersOnlyMessage;
                }
            }
            return null;
        }

        #region ICommand
        /// <summary>
        /// Command to set UVL delay
        /// </summary>
        public virtual ICommand SetUVLDelayCommand
        {
            get
            {
                // Created on first access and cached, so bindings always get the same command
                // instance.
                if (this.setUVLDelayCommand == null)
                {
                    this.setUVLDelayCommand = new RelayCommand(param => this.SetUVLDelayExecute(param));
                }
                return this.setUVLDelayCommand;
            }
        }

        /// <summary>
        /// This is the command method for SetUVLDelayCommand.
        /// </summary>
        /// <param name="a"></param>
        protected virtual void SetUVLDelayExecute(object a)
        {
            // The base version sends the typed text unchanged, including Max or Min. Once the
            // device answers, IsSetVOLTagePROTectionLOWDELayAccepted is called with the reply.
            Programming.SetVOLTagePROTectionLOWDELay(this.InputUVLDelay, this.GetInteractiveMsgOptin(this.IsSetVOLTagePROTectionLOWDELayAccepted));
        }

        /// <summary>
        /// Is VOLTagePROTectionLOWDELay set command accepted
        /// </summary>
        /// <param name="Answer">Answer</param>
        protected void IsSetVOLTagePROTectionLOWDELayAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage ReceivedMessage)
                {
                    // The read-back runs only for an accepted set reply. A null, rejected or
                    // non-set answer leaves ProgUVLDelay as it was.
                    if (ReceivedMessage.IsCommandAccepted() == true)
                    {
                        Programming.QueryVOLTagePROTectionLOWDELay(this.GetInteractiveMsgOptin(this.UpdateProgUVLDelay));
                    }
                }
            }
        }

        /// <summary>
        /// Command to clear faults
        /// </summary>
        public ICommand ClearFaultsCommand
        {
            get
            {
                if (this.clearFaultsCommand == null)
                {
                    this.clearFaultsCommand = new RelayCommand(param => this.ClearFaultsExecute(param));
                }
                return this.clearFaultsCommand;
            }
        }

        /// <summary>
        /// This ie the command method for ClearFaults.
        /// </summary>
        /// <param name="a">Parameter defined in the RelayCommand</param>
        private void ClearFaultsExecute(object a)
        {
            // Sends the protection-clear command; the reply goes to
            // IsSetOUTPutPROTectionCLEarAccepted.
            Programming.SetOUTPutPROTectionCLEar(this.GetInteractiveMsgOptin(this.IsSetOUTPutPROTectionCLEarAccepted));
        }

        /// <summary>
        /// Is OUTPutPROTectionCLEar set command accepted
        /// </summary>
        /// <param name="Answer">Answer</param>
        private void IsSetOUTPutPROTectionCLEarAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage ReceivedMessage)
                {
                    if (ReceivedMessage.IsCommandAccepted() == true)
                    {
                    }
                }
            }
        }
        #endregion ICommand


        #region ViewModel Properties
        /// <summary>
        /// Input UVL Delay
        /// </summary>
        public string InputUVLDelay
        {
            get { return this.inputUVLDelay; }
            set
            {
                this.inputUVLDelay = value;
                this.OnPropertyChanged("InputUVLDelay");
            }
        }

        /// <summary>
        /// Programmed IUVLDelay
        /// </summary>
        public string ProgUVLDelay
        {
            get { return this.progUVLDelay; }
            set
            {
                this.progUVLDelay = value;
                this.OnPropertyChanged("ProgUVLDelay");
            }
        }

        /// <summary>
        /// Watermark of UVLDelay editing box
        /// </summary>
        public string InputUVLDelayWatermark { get { return "Set UVP delay"; } }

        /// <summary>
        /// Visibility of UVLDelay
        /// </summary>
        public Visibility UVLDelayVisibility
        {
            get { return this.uVLDelayVisibility; }
            set
            {
                this.uVLDelayVisibility = value;
                this.OnPropertyChanged("UVLDelayVisibility");
            }
        }

        /// <summary>
        /// Visibility of clear faults button
        /// </summary>
        public Visibility ClearFaultsVisibility
        {
            get { return this.clearFaultsVisibility; }
            set
            {
                this.clearFaultsVisibility = value;
                this.OnPropertyChanged("ClearFaultsVisibility");
            }
        }
        #endregion ViewModel Properties

        /// <summary>
        /// Stores the device's delay answer in ProgUVLDelay, comparing the values as numbers so
        /// that text which means the same number is not rewritten. Example: the current value "2.0"
        /// and the answer "2" are equal, so no change notification is raised. After InitialClass
        /// sets the value to "", that value does not parse, so the first numeric answer is always
        /// stored. Non-numeric answers are ignored.
        /// </summary>
        protected virtual void UpdateProgUVLDelay(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage ReceivedMessage)
            {
                string parameter = ReceivedMessage.GetAnswer();
                if (double.TryParse(parameter, out var parseResult) == true)
                {
                    if (double.TryParse(ProgUVLDelay, out var progDelay) == true)
                    {
                        if (progDelay != parseResult)
                        {
                            ProgUVLDelay = parameter;
                        }
                    }
                    else
                    {
                        ProgUVLDelay = parameter;
                    }
                }
            }
        }

        /// <summary>
        /// This is called by the InitialViewModel() to adjust anything specific to the GenesysPlus in the base class.
        /// </summary>
        protected override void InitialClass()
        {
            // Base setup runs first, then the OVP and UVL limit queries are sent with their update
            // handlers.
            base.InitialClass();
            this.Programming.QueryVOLTagePROTectionLEVelMAX(this.GetInteractiveMsgOptin(this.UpdateOVPMax));
            this.Programming.QueryVOLTagePROTectionLEVelMIN(this.GetInteractiveMsgOptin(this.UpdateOVPMin));
            this.Programming.QueryVOLTagePROTectionLOWLEVelMAX(this.GetInteractiveMsgOptin(this.UpdateUVLMax));
            this.Programming.QueryVOLTagePROTectionLOWLEVelMIN(this.GetInteractiveMsgOptin(this.UpdateUVLMin));

            // Clearing both strings lets the first valid answer in UpdateProgUVLDelay be taken
            // through the not-parsable branch.
            InputUVLDelay = "";
            ProgUVLDelay = "";

            UVLDelayVisibility = Visibility.Visible;
            ClearFaultsVisibility = Visibility.Visible;
        }

        public override async Task InitializeViewModel()
        {
            await base.InitializeViewModel();

            // Added after the base has initialized, so Validation is one of the delegates used for
            // column checks.
            this.AddValidationDelegate(Validation);
        }
    }
    #endregion FullBaseGenesysPlusProtectionViewModel
}
