/*
 * Provides an abstract protection view model shared by the GEN and SCPI variants in this folder.
 * It adds two bindable visibility flags and maps the device's foldback-mode query answer onto the
 * foldback radio options. During class initialisation it sets the UVL title and the three foldback
 * tooltips, and collapses the protection-state, CV-mode and UVP areas. Subclasses start polling by
 * assigning OnTimerElapsed and pass UpdateProgFoldbackMode as the callback for their foldback
 * query.
 */
using System;
using System.Windows;
using FenleVik.CoreHelpers.UI;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.DeviceAccess.PublicMessages;

namespace VirtualControlPanel.GUI.ViewModels.DC.Protection.Genesys
{
    internal abstract class BaseGenesysProtectionViewModel : BaseProtectionViewModel
    {
        public BaseGenesysProtectionViewModel() : base()
        {

        }
        Visibility protectionStateVisibility;
        /// <summary>
        /// Raises a change notification so bound views show or collapse the protection-state area;
        /// InitialClass sets it to Collapsed.
        /// </summary>
        public Visibility ProtectionStateVisibility
        {
            get
            {
                return protectionStateVisibility;
            }

            set
            {
                protectionStateVisibility = value;
                OnPropertyChanged(nameof(ProtectionStateVisibility));
            }
        }

        Visibility cVModeVisibility;
        public Visibility CVModeVisibility
        {
            get
            {
                return cVModeVisibility;
            }

            set
            {
                cVModeVisibility = value;
                OnPropertyChanged(nameof(CVModeVisibility));
            }
        }

        /// <summary>
        /// The answer is lowercased before it is compared with the base's Off and On values, so a
        /// reply of "ON" selects the CC option. An On answer always selects CC and never CV. A null
        /// answer, a non-query message or any other text leaves both foldback flags untouched.
        /// </summary>
        protected override void UpdateProgFoldbackMode(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage teleAnswer)
            {
                string result = teleAnswer.GetAnswer()?.ToLower();
                if (result != null)
                {
                    if (result == Off)
                    {
                        FoldbackOFFMode = true;
                    }
                    else if (result == On)
                    {
                        FoldbackCCMode = true;
                    }
                }
            }
        }

        protected override void InitialClass()
        {
            // Base initialisation runs first, so the assignments below win over any values the
            // base sets for the same properties.
            base.InitialClass();
            UVLTitle = UVLInputTitle;
            FoldbackOffToolTip = "Foldback mode is used to disable the power supply's output if a transition between operation modes occurs.\nOFF - Disable foldback mode.";
            FoldbackCCToolTip = "Foldback mode is used to disable the power supply's output if a transition between operation modes occurs.\nCC – Enable Constant Current (CC) Foldback mode.";
            FoldbackCVToolTip = "Foldback mode is used to disable the power supply's output if a transition between operation modes occurs.\nCV – Enable Constant Voltage (CV) Foldback mode.";
            ProtectionStateVisibility = Visibility.Collapsed;
            CVModeVisibility = Visibility.Collapsed;
            UVPVisibility = Visibility.Collapsed;
        }
    }
}
