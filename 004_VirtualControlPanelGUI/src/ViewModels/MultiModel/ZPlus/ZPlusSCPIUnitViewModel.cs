/*
 * View model for Z+ units on the SCPI command set. It passes the same 0.1 to 25.5 bounds for both
 * foldback delay and UVL delay to its base. It overrides the delay set and update handlers so that
 * both delays are sent as typed text and both displayed delay properties follow a single reply. It
 * adds a clear-faults command and reads the under-voltage mode reply into UVP. It also appends OVP
 * and UVL minimum and maximum queries to the one-time connect list, and supplies the control,
 * protection and analog-programming queries for the three tab polls.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

using FenleVik.WindowsHelpers;

using VirtualControlPanel.CrossPlatform.Models.DeviceTable;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.UserMessages;

namespace VirtualControlPanel.GUI.ViewModels.MultiModel.ZPlus
{
	internal class ZPlusSCPIUnitViewModel : BaseZPlusUnitViewModel
    {
		#region Constants
		/// <summary>
		/// Lower-case texts that UpdateUVP compares against the lower-cased under-voltage state
		/// reply.
		/// </summary>
		private const string UVLParameter = "uvl";
		private const string UVPParameter = "uvp";

        /// <summary>
        /// Bounds handed to the base constructor; this class does not check them itself.
        /// </summary>
        private const double MinUVLDelay = 0.1;
        private const double MaxUVLDelay = 25.5;

		private const double MinFoldbackDelay = 0.1;
		private const double MaxFoldbackDelay = 25.5;
		#endregion Constants

		#region Class members
        private ICommand clearFaultsCommand;

		private Visibility clearFaultsVisibility;
		#endregion Class members

		#region Constructor
        public ZPlusSCPIUnitViewModel(IDevicePropModel DevicePropertiesExtended)
			: base(DevicePropertiesExtended, MinFoldbackDelay, MaxFoldbackDelay, MinUVLDelay, MaxUVLDelay)
		{
		}
		#endregion Constructor

		#region Protected functions
        /// <summary>
        /// Sends InputUVLDelay unchanged as text. The accept handler then queries the delay again,
        /// so the shown value comes from the device.
        /// </summary>
        protected override void SetUVLDelayExecute(object obj)
        {
            Programming.SetOUTPutPROTectionFOLDbackDELay(InputUVLDelay, GetNonInteractiveMsgOptin(IsSetVOLTagePROTectionLOWDELayAccepted));
        }

        /// <summary>
        /// Only an accepted set triggers the follow-up query. Its reply goes to UpdateProgUVLDelay,
        /// which updates both delay properties.
        /// </summary>
        protected override void IsSetVOLTagePROTectionLOWDELayAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                ReceivedSetMessage receivedSetMessage = Answer as ReceivedSetMessage;
                if (receivedSetMessage != null)
                {
                    if (receivedSetMessage.IsCommandAccepted() == true)
                    {
                        Programming.QueryOUTPutPROTectionFOLDbackDELay(GetNonInteractiveMsgOptin(UpdateProgUVLDelay));
                    }
                    else
                    {
                    }
                }
            }
        }

        /// <summary>
        /// The input text is sent without parsing or scaling, unlike the Genesys GEN view model,
        /// which multiplies by 10.
        /// </summary>
        protected override void SetFoldbackDelayExecute(object obj)
        {
            Programming.SetOUTPutPROTectionFOLDbackDELay(InputFoldbackDelay, GetNonInteractiveMsgOptin(IsSetOUTPutPROTectionFOLDbackDELayAccepted));
        }

        /// <summary>
        /// On acceptance, queries the delay again and routes the reply through UpdateProgUVLDelay,
        /// which forwards to UpdateProgFoldbackDelay, so both delay fields refresh together.
        /// </summary>
        protected override void IsSetOUTPutPROTectionFOLDbackDELayAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                ReceivedSetMessage receivedSetMessage = Answer as ReceivedSetMessage;
                if (receivedSetMessage != null)
                {
                    if (receivedSetMessage.IsCommandAccepted() == true)
                    {
                        Programming.QueryOUTPutPROTectionFOLDbackDELay(GetNonInteractiveMsgOptin(UpdateProgUVLDelay));
                    }
                    else
                    {
                    }
                }
            }
        }
        #endregion Protected functions

        #region Public functions and member
        /// <summary>
        /// Created once and reused across bindings.
        /// </summary>
        public ICommand ClearFaultsCommand
        {
            get
            {
                if (clearFaultsCommand == null)
                {
                    clearFaultsCommand = new RelayCommand(ClearFaultsExecute);
                }
                return clearFaultsCommand;
            }
        }

        /// <summary>
        /// Sends the protection-clear command; the accept handler takes no further action whatever
        /// the reply is.
        /// </summary>
        private void ClearFaultsExecute(object obj)
        {
            Programming.SetOUTPutPROTectionCLEar(GetNonInteractiveMsgOptin(IsSetOUTPutPROTectionCLEarAccepted));
        }

        private void IsSetOUTPutPROTectionCLEarAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                ReceivedSetMessage receivedSetMessage = Answer as ReceivedSetMessage;
                if (receivedSetMessage != null)
                {
                    if (receivedSetMessage.IsCommandAccepted() == true)
                    {
                    }
                    else
                    {
                    }
                }
            }
        }

		public Visibility ClearFaultsVisibility
		{
			get { return clearFaultsVisibility; }
			set
			{
				clearFaultsVisibility = value;
				OnPropertyChanged("ClearFaultsVisibility");
			}
		}
        #endregion Public functions and member

        #region BaseZPlusUnitViewModel

        /// <summary>
        /// UVL delay and foldback delay share one update path, so a reply to either query keeps
        /// both properties equal.
        /// </summary>
        protected override void UpdateProgUVLDelay(IReceivedMessage Answer)
        {
            UpdateProgFoldbackDelay(Answer);
        }

        /// <summary>
        /// Compares the reply numerically with the current ProgFoldbackDelay and writes the raw
        /// reply text to both delay properties only when they differ. For example, a current "1.5"
        /// and a reply "1.50" cause no update, while a reply "2" sets both to "2". When the current
        /// text is not a number, as before the first reply, both are set without comparison.
        /// Replies that are not numbers are ignored.
        /// </summary>
        protected override void UpdateProgFoldbackDelay(IReceivedMessage Answer)
        {
            ReceivedQueryMessage receivedQueryMessage = Answer as ReceivedQueryMessage;
            if (receivedQueryMessage != null)
            {
                string answer = receivedQueryMessage.GetAnswer();
                double progValue;
                if (double.TryParse(answer, out progValue) == true)
                {
                    double currentValue;
                    if (double.TryParse(ProgFoldbackDelay, out currentValue) == true)
                    {
                        if (currentValue != progValue)
                        {
                            ProgFoldbackDelay = answer;
                            ProgUVLDelay = answer;
                        }
                    }
                    else
                    {
                        ProgUVLDelay = answer;
                        ProgFoldbackDelay = answer;
                    }
                }
            }
        }

        /// <summary>
        /// Lower-cases the reply: "UVP" sets UVP to true and "UVL" sets it to false. A null answer
        /// or any other text leaves UVP unchanged.
        /// </summary>
        protected override void UpdateUVP(IReceivedMessage Answer)
        {
            ReceivedQueryMessage receivedQueryMessage = Answer as ReceivedQueryMessage;
            if (receivedQueryMessage != null)
            {
                string answer = receivedQueryMessage.GetAnswer();

                if (answer != null)
                {
                    answer = answer.ToLower();

                    if (answer == UVPParameter)
                    {
                        UVP = true;
                    }
                    else if (answer == UVLParameter)
                    {
                        UVP = false;
                    }
                }
            }
        }

        #region Timer Commands
        /// <summary>
        /// Parses the fault-register reply as decimal text; anything that does not parse skips
        /// UpdateFaults.
        /// </summary>
        private void UpdateFaultRegister(IReceivedMessage Answer)
        {
            ReceivedQueryMessage receivedQueryMessage = Answer as ReceivedQueryMessage;
            if (receivedQueryMessage != null)
            {
                string answer = receivedQueryMessage.GetAnswer();

                if (answer != null)
                {
                    int registerValue;

                    if (int.TryParse(answer, out registerValue) == true)
                    {
                        UpdateFaults(registerValue);
                    }
                }
            }
        }
        #endregion Timer Commands
        #endregion //BaseZPlusUnitViewModel

        #region Initial
        private void InitialProtection()
		{
			ClearFaultsVisibility = Visibility.Visible;
		}

		#region BaseZPlusUnitViewModel
		/// <summary>
		/// Copies the base list into a new List and appends the OVP and UVL maximum and minimum
		/// queries after it, so the base entries stay ahead of them in the list.
		/// </summary>
		protected override IEnumerable<ISendMessage> SendOnceWhenConnected()
		{
			IEnumerable<ISendMessage> WhenConnectedList = base.SendOnceWhenConnected();

			WhenConnectedList = new List<ISendMessage>(WhenConnectedList)
			{
				Programming.GetQueryVOLTagePROTectionLEVelMAXMessage(GetNonInteractiveMsgOptin(UpdateOVPMax)),
				Programming.GetQueryVOLTagePROTectionLEVelMINMessage(GetNonInteractiveMsgOptin(UpdateOVPMin)),
				Programming.GetQueryVOLTagePROTectionLOWLEVelMAXMessage(GetNonInteractiveMsgOptin(UpdateUVLMax)),
				Programming.GetQueryVOLTagePROTectionLOWLEVelMINMessage(GetNonInteractiveMsgOptin(UpdateUVLMin))
			};

			return WhenConnectedList;
		}

		/// <summary>
		/// Base setup runs first, and then the clear-faults button is made visible.
		/// </summary>
		protected override void InitialClass()
		{
			base.InitialClass();

			InitialProtection();
		}

        protected override void InitialzeOnceWhenConnected()
        {
            base.InitialzeOnceWhenConnected();
        }

		/// <summary>
		/// Each tab poll returns a freshly built list; the third tab polls the analog-programming
		/// state.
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
			return AnalogProgrammingCommands();
		}
		#endregion BaseZPlusUnitViewModel
		#endregion Initial

		#region Timer Commands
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

		/// <summary>
		/// Protection tab queries, in order: UVL level, UVL or UVP state and UVL delay, then
		/// foldback delay and mode, then OVP level. Both delay queries feed the same pair of delay
		/// properties.
		/// </summary>
		private IEnumerable<ISendMessage> ProtectionCommands()
		{
			return new List<ISendMessage>
			{
                //Under Voltage Protection
				Programming.GetQueryVOLTagePROTectionLOWLEVelMessage(GetNonInteractiveMsgOptin(UpdateProgUVL)),
				Programming.GetQueryVOLTagePROTectionLOWSTATeMessage(GetNonInteractiveMsgOptin(UpdateUVP)),
				Programming.GetQueryVOLTagePROTectionLOWDELayMessage(GetNonInteractiveMsgOptin(UpdateProgUVLDelay)),

                //Fold back
                Programming.GetQueryOUTPutPROTectionFOLDbackDELayMessage(GetNonInteractiveMsgOptin(UpdateProgFoldbackDelay)),
				Programming.GetQueryOUTPutPROTectionFOLDbackMessage(GetNonInteractiveMsgOptin(UpdateProgFoldbackMode)),

				//OverVoltage Protection
				Programming.GetQueryVOLTagePROTectionLEVelMessage(GetNonInteractiveMsgOptin(UpdateProgOVP)),
			};
		}

		/// <summary>
		/// Analog tab queries: relay 1 and relay 2 states, the operation-condition register read
		/// for the LOC status, and the ILC state.
		/// </summary>
		private IEnumerable<ISendMessage> AnalogProgrammingCommands()
		{
			return new List<ISendMessage>
			{
				//State changes occur only when the user changes the state and in the application first load
				Programming.GetQueryOUTPutRELay1Message(GetNonInteractiveMsgOptin(UpdateRelay1State)),

				//State changes occur only when the user changes the state and in the application first load
				Programming.GetQueryOUTPutRELay2Message(GetNonInteractiveMsgOptin(UpdateRelay2State)),

				Programming.GetQuerySTATusOPERationCONDitionMessage(GetNonInteractiveMsgOptin(UpdateLOCStatus)),
				Programming.GetQueryOUTPutILCMessage(GetNonInteractiveMsgOptin(UpdateILCState)),
			};
		}
		#endregion Timer Commands
	}
}
