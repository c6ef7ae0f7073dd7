/*
 * View model for Genesys units that use the GEN command set. The user types a foldback delay in
 * seconds, and Validation checks it against 0.1 to 25.5. SetFoldbackDelayExecute scales the value
 * by 10 to an integer and sends it; once the device accepts it, the delay is queried again and
 * ProgFoldbackDelay shows the reply divided back by 10. The timer callbacks return the control
 * queries for the first tab, the protection queries for the second and nothing for the third. The
 * fault-register reply arrives as hexadecimal text and is converted before it reaches
 * UpdateFaults.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Windows.Input;

using FenleVik.WindowsHelpers;
using FenleVik.CoreHelpers.UI;

using VirtualControlPanel.CrossPlatform.Models.DeviceTable;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.UserMessages;

namespace VirtualControlPanel.GUI.ViewModels.MultiModel.Genesys
{
    internal class GenesysGENUnitViewModel : BaseGenesysUnitViewModel
    {
        #region Constants
        /// <summary>
        /// Factor between the delay in seconds that the user sees and the integer exchanged with
        /// the device: the value is multiplied by it on send and divided by it on read.
        /// </summary>
        private const int ConverFromGENToSCPIScale = 10;

        /// <summary>
        /// Inclusive bounds that Validation applies to the typed delay.
        /// </summary>
        private const double MinFoldbackDelay = 0.1;
        private const double MaxFoldbackDelay = 25.5;
        #endregion Constants

        #region Class members
        /// <summary>
        /// Cached fault table, filled on the first read of Faults.
        /// </summary>
        private IEnumerable<Tuple<int, string>> faults = null;
		private Visibility foldbackDelayVisibility;

        private string inputFoldbackDelay;
        private string progFoldbackDelay;

        private ICommand setFoldbackDelayCommand;
        #endregion Class members

        #region Constructor
        public GenesysGENUnitViewModel(IDevicePropModel DevicePropertiesExtended)
			: base(DevicePropertiesExtended)
		{
		}
        #endregion Constructor

        #region BaseGenesysUnitViewModel
        /// <summary>
        /// Builds the seven shared index and message pairs once and returns the same list
        /// afterwards. The entries copy the base field values at first access, so later changes to
        /// those fields are not reflected.
        /// </summary>
        protected override IEnumerable<Tuple<int, string>> Faults
        {
            get
            {
                if (faults == null)
                {
                    faults = new List<Tuple<int, string>>()
                    {
                        { new Tuple<int, string>(ACIndexRegister, ACMessageRegister) },
                        { new Tuple<int, string>(OTPIndexRegister, OTPMessageRegister) },
                        { new Tuple<int, string>(FLDIndexRegister, FLDMessageRegister) },
                        { new Tuple<int, string>(OVPIndexRegister, OVPMessageRegister) },
                        { new Tuple<int, string>(SOIndexRegister, SOMessageRegister) },
                        { new Tuple<int, string>(OFFIndexRegister, OFFMessageRegister) },
                        { new Tuple<int, string>(ENAIndexRegister, ENAMessageRegister) }
                    };
                }
                return faults;
            }
        }
        #endregion BaseGenesysUnitViewModel

        #region Public functions and member
        public Visibility FoldbackDelayVisibility
        {
            get { return foldbackDelayVisibility; }
            set
            {
                foldbackDelayVisibility = value;
                OnPropertyChanged("FoldbackDelayVisibility");
            }
        }

        /// <summary>
        /// Raw text bound to the delay input; only Validation and SetFoldbackDelayExecute parse it.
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

        /// <summary>
        /// The device's delay in seconds, as text, written by UpdateProgFoldbackDelay.
        /// </summary>
        public string ProgFoldbackDelay
        {
            get { return progFoldbackDelay; }
            set
            {
                progFoldbackDelay = value;
                OnPropertyChanged("ProgFoldbackDelay");
            }
        }

        public string InputFoldbackDelayWatermark
        {
            get
            {
                return "Set delay";
            }
        }

        /// <summary>
        /// Checks view model propeties values and set the appopriate warning text message.
        /// </summary>
        /// <param name="columnName">View model property name.</param>
        /// <returns>Warning text message or null if no warning exist.</returns>
        private string Validation(string columnName)
        {
            // Only InputFoldbackDelay is checked, and every other name falls through to null.
            // Empty text gives no warning, unparsable text gives the numbers-only warning, and a
            // number outside 0.1 to 25.5 gives the range warning. For example, "30" yields the
            // range text and "12.5" yields null.
            switch (columnName)
            {
                case "InputFoldbackDelay":
                    {
                        if (string.IsNullOrEmpty(InputFoldbackDelay) == true)
                        {
                            break;
                        }

                        double foldBackDelay;
                        if (double.TryParse(InputFoldbackDelay, out foldBackDelay) == true)
                        {
                            if (foldBackDelay < MinFoldbackDelay || foldBackDelay > MaxFoldbackDelay)
                            {
                                return UserWarnings.FoldbackDelayRangeOf + MinFoldbackDelay.ToString() + " ~ " + MaxFoldbackDelay.ToString();
                            }
                        }
                        else
                        {
                            return UserWarnings.NumbersOnlyMessage;
                        }
                    }
                    break;
            }

            return null;
        }

        /// <summary>
        /// Created on first access and reused, so every binding gets the same command instance.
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
        /// Parses the input and sends the scaled integer; text that does not parse sends nothing.
        /// The cast truncates toward zero, so digits beyond the first decimal are dropped: 2.5
        /// becomes 25 and 1.27 becomes 12.
        /// </summary>
        private void SetFoldbackDelayExecute(object obj)
        {
            double foldBackDelay;
            if (double.TryParse(InputFoldbackDelay, out foldBackDelay) == true)
            {
                int sendValue = (int)(foldBackDelay * ConverFromGENToSCPIScale);
                Programming.SetOUTPutPROTectionFOLDbackDELay(sendValue.ToString(), GetNonInteractiveMsgOptin(IsSetOUTPutPROTectionFOLDbackDELayAccepted));
            }
        }

        /// <summary>
        /// Receives the device's reply to the set command. Only an accepted set triggers a
        /// follow-up query, so the displayed value comes from the device rather than from the input
        /// box.
        /// </summary>
        private void IsSetOUTPutPROTectionFOLDbackDELayAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                ReceivedSetMessage receivedSetMessage = Answer as ReceivedSetMessage;
                if (receivedSetMessage != null)
                {
                    if (receivedSetMessage.IsCommandAccepted() == true)
                    {
                        Programming.QueryOUTPutPROTectionFOLDbackDELay(GetNonInteractiveMsgOptin(UpdateProgFoldbackDelay));
                    }
                    else
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Divides a numeric reply by the scale, so "25" becomes "2.5". A reply that is not a
        /// number leaves ProgFoldbackDelay as it was. The second-tab poll also routes its delay
        /// query here.
        /// </summary>
        protected void UpdateProgFoldbackDelay(IReceivedMessage Answer)
        {
            ReceivedQueryMessage receivedQueryMessage = Answer as ReceivedQueryMessage;
            if (receivedQueryMessage != null)
            {
                string answer = receivedQueryMessage.GetAnswer();
                double progValue;
                if (double.TryParse(answer, out progValue) == true)
                {
                    ProgFoldbackDelay = (progValue / ConverFromGENToSCPIScale).ToString();
                }
            }
        }
        #endregion Public functions and member

        #region Timer Commands
        /// <summary>
        /// The questionable-condition reply is hexadecimal text. It is parsed as hex, turned into
        /// its decimal string and parsed again, so "1A" reaches UpdateFaults as 26. Text that is
        /// not hex becomes null, the second parse then fails, and no update happens.
        /// </summary>
        private void UpdateFaultRegister(IReceivedMessage Answer)
        {
            ReceivedQueryMessage receivedQueryMessage = Answer as ReceivedQueryMessage;
            if (receivedQueryMessage != null)
            {
                string answer = receivedQueryMessage.GetAnswer();

                if (answer != null)
                {
                    int hexValue;
                    answer = Int32.TryParse(answer, System.Globalization.NumberStyles.HexNumber, null, out hexValue) == true ? hexValue.ToString() : null;

                    int registerValue;

                    if (int.TryParse(answer, out registerValue) == true)
                    {
                        UpdateFaults(registerValue);
                    }
                }
            }
        }
        #endregion Timer Commands

        #region Initial
        private void InitialProtection()
		{
			FoldbackDelayVisibility = Visibility.Visible;
		}

		/// <summary>
		/// Base setup runs first so its Collapsed defaults are in place. The delay row is then
		/// shown and Validation is registered for property checks.
		/// </summary>
		protected override void InitialClass()
        {
            base.InitialClass();

            InitialProtection();

            AddValidationDelegate(Validation);
        }

        /// <summary>
        /// Each timer call builds a fresh message list; the third tab has nothing to query.
        /// </summary>
        protected override IEnumerable<ISendMessage> FirstTabTimerCallback()
        {
            return ControlCommands();
        }

        protected override IEnumerable<ISendMessage> SecondTabTimerCallback()
        {
            return ProtectionCommands();
        }

        protected override IEnumerable<ISendMessage> ThirdTabTimerCallback()
        {
            return new List<ISendMessage>();
        }

        /// <summary>
        /// Protection tab queries: foldback delay, UVL level, foldback mode and OVP level, each
        /// reply routed to its own update method.
        /// </summary>
        private IEnumerable<ISendMessage> ProtectionCommands()
        {
            return new List<ISendMessage>
            {
                //Fold back
				Programming.GetQueryOUTPutPROTectionFOLDbackDELayMessage(GetNonInteractiveMsgOptin(UpdateProgFoldbackDelay)),
				Programming.GetQueryVOLTagePROTectionLOWLEVelMessage(GetNonInteractiveMsgOptin(UpdateProgUVL)),
				Programming.GetQueryOUTPutPROTectionFOLDbackMessage(GetNonInteractiveMsgOptin(UpdateProgFoldbackMode)),

				//OverVoltage Protection
				Programming.GetQueryVOLTagePROTectionLEVelMessage(GetNonInteractiveMsgOptin(UpdateProgOVP)),
			};
		}

        /// <summary>
        /// Control tab queries. The fault register comes first, so faults refresh in the same cycle
        /// as measured and programmed voltage and current, output mode and output state.
        /// </summary>
        private IEnumerable<ISendMessage> ControlCommands()
        {
            return new List<ISendMessage>
            {
                Programming.GetQuerySTATusQUEStionableCONDitionMessage(GetNonInteractiveMsgOptin(UpdateFaultRegister)),

                Programming.GetQueryMEASureVOLTageMessage(GetNonInteractiveMsgOptin(UpdateMeasuredVoltage)),
                Programming.GetQueryMEASureCURRentMessage(GetNonInteractiveMsgOptin(UpdateMeasuredCurrent)),

                Programming.GetQueryVOLTageMessage(GetNonInteractiveMsgOptin(UpdateProgVoltage)),
                Programming.GetQueryCURRentMessage(GetNonInteractiveMsgOptin(UpdateProgCurrent)),
                
                Programming.GetQueryOUTPutMODEMessage(GetNonInteractiveMsgOptin(UpdateOutputMode)),

				//State changes occur only when the user changes the state and in the application first load
				Programming.GetQueryOUTPutMessage(GetNonInteractiveMsgOptin(UpdateOutputState)),
            };
        }

        #endregion Initial
    }
}
