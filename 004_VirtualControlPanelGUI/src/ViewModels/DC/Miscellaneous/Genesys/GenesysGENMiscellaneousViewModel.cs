/*
 * A Genesys GEN panel that adds only periodic polling to the shared save and restore controls. The
 * constructor installs TimerFunction as the timer callback. Each tick queries output power-on and
 * remote state, but only when the previous batch has been marked complete.
 */
using System;
using FenleVik.WindowsHelpers;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.GUI.ViewModels.Base;
using VirtualControlPanel.GUI.ViewModels.DC.Base;
using System.Windows;
using VirtualControlPanel.Products.Enums;
using VirtualControlPanel.CrossPlatform.Events.EventAggregator;
using VirtualControlPanel.UserMessages;
using Prism.Events;

namespace VirtualControlPanel.GUI.ViewModels.DC.Miscellaneous.Genesys
{
    internal class GenesysGENMiscellaneousViewModel: BaseGenesysMiscellaneousViewModel
    {
        #region Constructors

        public GenesysGENMiscellaneousViewModel() : base()
        {
            this.OnTimerElapsed = this.TimerFunction;
        }

        #endregion

        #region Methods

        private void TimerFunction(Object a)
        {
            if (this.HasAllQueriesReceived)
            {
                // The flag is cleared before sending, so later ticks issue no further batch until
                // it is set true again.
                this.HasAllQueriesReceived = false;
                this.Programming.QueryOUTPutPON(GetNonInteractiveMsgOptin(this.UpdateAutoMode));
                this.Programming.QuerySYSTemREMote(GetNonInteractiveMsgOptin(this.UpdateControlMode));
            }
        }

        #endregion
    }
}
