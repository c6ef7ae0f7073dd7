/*
 * Shared base for the Genesys unit view models. It hides the protection-state, CV-mode and UVP
 * panels, uses the input-title text for the UVL title, and fills in the three foldback tooltips.
 * It also turns the device's foldback-mode query reply into the base class's foldback flags. The
 * protected index and message fields are the shared entries that the GEN and SCPI subclasses put
 * into their Faults lists, so a change here reaches both variants.
 */
using System;
using System.Windows;

using VirtualControlPanel.CrossPlatform.Models.DeviceTable;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;

namespace VirtualControlPanel.GUI.ViewModels.MultiModel.Genesys
{
    internal abstract class BaseGenesysUnitViewModel : BaseDCUnitViewModel
    {
        private Visibility protectionStateVisibility;
        private Visibility cVModeVisibility;

        /// <summary>
        /// Indices 1 to 7, used by both Genesys variants. Each index field pairs with the message
        /// field of the same prefix, and the subclasses turn each pair into one Tuple entry of
        /// their fault table.
        /// </summary>
        protected int ACIndexRegister = 1;
        protected int OTPIndexRegister = 2;
        protected int FLDIndexRegister = 3;
        protected int OVPIndexRegister = 4;
        protected int SOIndexRegister = 5;
        protected int OFFIndexRegister = 6;
        protected int ENAIndexRegister = 7;

        protected string ACMessageRegister = "AC Fail";
        protected string OTPMessageRegister = "Over Temperature Protection";
        protected string FLDMessageRegister = "Fold-Back Protection";
        protected string OVPMessageRegister = "Over Voltage Protection";
        protected string SOMessageRegister = "Shut-Off (Daisy)";
        protected string OFFMessageRegister = "Output-Off";
        protected string ENAMessageRegister = "Enable";

        public BaseGenesysUnitViewModel(IDevicePropModel DevicePropertiesExtended)
          : base(DevicePropertiesExtended)
        {
        }

        /// <summary>
        /// The setter always raises change notification with the literal property name, so renaming
        /// the property also means changing the string.
        /// </summary>
        public Visibility ProtectionStateVisibility
        {
            get { return protectionStateVisibility; }
            set
            {
                protectionStateVisibility = value;
                OnPropertyChanged("ProtectionStateVisibility");
            }
        }

        public Visibility CVModeVisibility
        {
            get { return cVModeVisibility; }
            set
            {
                cVModeVisibility = value;
                OnPropertyChanged("CVModeVisibility");
            }
        }


        /// <summary>
        /// Base setup runs first and this method then overrides parts of it. The three panels start
        /// Collapsed, and a subclass that calls this first can still make them visible afterwards.
        /// </summary>
        protected override void InitialClass()
        {
            base.InitialClass();

            UVLTitle = UVLInputTitle;

            FoldbackOffToolTip = "Foldback mode is used to disable the power supply's output if a transition between operation modes occurs.\nOFF - Disable foldback mode.";
            FoldbackCCToolTip = "Foldback mode is used to disable the power supply's output if a transition between operation modes occurs.\nCC – Enable Constant Current (CC) Foldback mode.";
            FoldbackCVToolTip = "Foldback mode is used to disable the power supply's output if a transition between operation modes occurs.\nCV – Enable Constant Voltage (CV) Foldback mode.";

            ProtectionStateVisibility = Visibility.Collapsed;
            CVModeVisibility = Visibility.Collapsed;
            UVPVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Lower-cases the reply and compares it with the base's Off and On texts. A match for Off
        /// sets FoldbackOFFMode and a match for On sets FoldbackCCMode. A non-query reply, a null
        /// answer or any other text leaves the flags untouched, so this method only ever selects
        /// OFF or CC.
        /// </summary>
        protected override void UpdateProgFoldbackMode(IReceivedMessage Answer)
        {
            ReceivedQueryMessage receivedQueryMessage = Answer as ReceivedQueryMessage;
            if (receivedQueryMessage != null)
            {
                string answer = receivedQueryMessage.GetAnswer()?.ToLower();
                if (answer != null)
                {
                    if (answer == Off)
                    {
                        FoldbackOFFMode = true;
                    }
                    else if (answer == On)
                    {
                        FoldbackCCMode = true;
                    }
                }
            }
        }
    }
}
