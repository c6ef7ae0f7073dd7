/*
 * Miscellaneous panel model that, on each timer tick, sends one separate non-interactive query per
 * register and routes each answer to a matching base-class update method. Watchdog and PSINK
 * queries are sent only when their flags are true. The preload, sense, display, power-on,
 * temperature and remote-mode queries are sent every round.
 */
using System.Windows;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.DeviceAccess.PublicMessages;

namespace VirtualControlPanel.GUI.ViewModels.DC.Miscellaneous.GenesysPlus
{
    class GenesysPlusRegistersMiscellaneousViewModel : FullBaseGenesysPlusMiscellaneousViewModel
    {

        #region Public Contructors

        /// <summary>
        /// Initializes a new instance of the class <see cref="GenesysPlusRegistersMiscellaneousViewModel"/>
        /// </summary>
        public GenesysPlusRegistersMiscellaneousViewModel()
        {
            this.OnTimerElapsed = this.TimerFunction;
        }

        private void TimerFunction(object x)
        {
            if (this.HasAllQueriesReceived)
            {
                // The flag is cleared before sending, so the next ticks skip polling until it is
                // set true again.
                this.HasAllQueriesReceived = false;

                // Compared with true because the flag is nullable, so null behaves like false.
                if(this.IsWatchdogActive == true)
                {
                    this.Programming.QuerySYSTemWATCHdog(this.GetNonInteractiveMsgOptin(this.UpdateWatchdogState));
                    this.Programming.QuerySYSTemWATCHdogTIMe(this.GetNonInteractiveMsgOptin(this.UpdateWatchdogTimeout));
                }

                if (this.IsPSINKActive == true)
                {
                    this.Programming.QuerySYSTemPSINk(this.GetNonInteractiveMsgOptin(this.UpdatePsinkState));
                }

                this.Programming.QuerySYSTemPRELoad(this.GetNonInteractiveMsgOptin(this.UpdatePreloadState));
                this.Programming.QuerySYSTemSENSe(this.GetNonInteractiveMsgOptin(this.UpdateSenseMode));
                this.Programming.QueryDISPlaySTATe(this.GetNonInteractiveMsgOptin(this.UpdateDisplyState));
                this.Programming.QueryDISPlayFLASh(this.GetNonInteractiveMsgOptin(this.UpdateDisplyFlash));
                this.Programming.QueryOUTPutPON(this.GetNonInteractiveMsgOptin(this.UpdateAutoMode));
                this.Programming.QuerySYSTemTEMPerature(this.GetNonInteractiveMsgOptin(this.UpdateTemperature));
                this.Programming.QuerySYSTemREMote(this.GetNonInteractiveMsgOptin(this.UpdateControlMode));
            }
        }

        #endregion
    }
}
