/*
 * View model for Genesys units that use the SCPI command set, with no foldback-delay controls of
 * its own. It extends the shared fault table with indices 0 and 8 to 11, for twelve entries in
 * all. It reads the questionable-condition register reply as plain decimal text. The timer
 * callbacks return control queries for the first tab, protection queries for the second and an
 * empty list for the third.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Controls;

using VirtualControlPanel.CrossPlatform.Models.DeviceTable;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;

namespace VirtualControlPanel.GUI.ViewModels.MultiModel.Genesys
{
    internal class GenesysSCPIUnitViewModel : BaseGenesysUnitViewModel
    {
        #region Class members
        private IEnumerable<Tuple<int, string>> faults = null;

        /// <summary>
        /// Indices used only by this variant, and only to build Faults. Each one pairs with the
        /// message field of the same prefix below.
        /// </summary>
        private int ISUMIndexRegister = 0;
        private int INPOIndexRegister = 8;
        private int INTOIndexRegister = 9;
        private int ITMOIndexRegister = 10;
        private int ICOMIndexRegister = 11;

        private string ISUMessageRegister = "Instrument Summery";
        private string INPOMessageRegister = "Internal Input Overflow";
        private string INTOMessageRegister = "Internal Overflow";
        private string ITMOMessageRegister = "Internal Input Time-Out";
        private string ICOMMessageRegister = "Internal Comm. Error";
        #endregion Class members

        #region Constructor
        public GenesysSCPIUnitViewModel(IDevicePropModel DevicePropertiesExtended)
			: base(DevicePropertiesExtended)
		{
		}
        #endregion Constructor

        #region BaseGenesysUnitViewModel
        /// <summary>
        /// Built once on first read and then cached. The entries run in index order from 0 to 11
        /// and copy the field values at that moment, so later changes to those fields have no
        /// effect.
        /// </summary>
        protected override IEnumerable<Tuple<int, string>> Faults
        {
            get
            {
                if (faults == null)
                {
                    faults = new List<Tuple<int, string>>()
                    {
                        { new Tuple<int, string>(ISUMIndexRegister, ISUMessageRegister) },
                        { new Tuple<int, string>(ACIndexRegister, ACMessageRegister) },
                        { new Tuple<int, string>(OTPIndexRegister, OTPMessageRegister) },
                        { new Tuple<int, string>(FLDIndexRegister, FLDMessageRegister) },
                        { new Tuple<int, string>(OVPIndexRegister, OVPMessageRegister) },
                        { new Tuple<int, string>(SOIndexRegister, SOMessageRegister) },
                        { new Tuple<int, string>(OFFIndexRegister, OFFMessageRegister) },
                        { new Tuple<int, string>(ENAIndexRegister, ENAMessageRegister) },
                        { new Tuple<int, string>(INPOIndexRegister, INPOMessageRegister) },
                        { new Tuple<int, string>(INTOIndexRegister, INTOMessageRegister) },
                        { new Tuple<int, string>(ITMOIndexRegister, ITMOMessageRegister) },
                        { new Tuple<int, string>(ICOMIndexRegister, ICOMMessageRegister) }
                    };
                }
                return faults;
            }
        }

        /// <summary>
        /// Each timer call creates new message objects rather than reusing a stored list.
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
        /// Queries the UVL level, foldback mode and OVP level. Unlike the GEN variant, this list
        /// has no foldback-delay query.
        /// </summary>
        private IEnumerable<ISendMessage> ProtectionCommands()
        {
            return new List<ISendMessage>
            {
				Programming.GetQueryVOLTagePROTectionLOWLEVelMessage(GetNonInteractiveMsgOptin(UpdateProgUVL)),
				Programming.GetQueryOUTPutPROTectionFOLDbackMessage(GetNonInteractiveMsgOptin(UpdateProgFoldbackMode)),
				Programming.GetQueryVOLTagePROTectionLEVelMessage(GetNonInteractiveMsgOptin(UpdateProgOVP)),
			};
		}

        /// <summary>
        /// The fault-register query comes first, followed by measured and programmed voltage and
        /// current, output mode and output state.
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
        #endregion BaseGenesysUnitViewModel

        #region Private functions
        /// <summary>
        /// Unlike the GEN variant, the reply is parsed as a decimal integer, so "20" gives 20. A
        /// non-query reply, a null answer or text containing hex letters produces no call to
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
        #endregion Private functions
    }
}
