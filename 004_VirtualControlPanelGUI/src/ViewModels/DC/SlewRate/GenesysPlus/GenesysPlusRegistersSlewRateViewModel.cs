/*
 * Polls the slew-rate state on each timer tick by sending five separate non-interactive queries,
 * each answered through the base class's Update methods. A new round starts only while
 * HasAllQueriesReceived is true. The flag is cleared when a round starts and set again by
 * UpdateSlewRateMode, the callback of the last query sent.
 */
using System;
using VirtualControlPanel.CrossPlatform.Enums;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;

namespace VirtualControlPanel.GUI.ViewModels.DC.SlewRate.GenesysPlus
{
    class GenesysPlusRegistersSlewRateViewModel : BaseGenesysPlusSlewRateViewModel
    {
        public GenesysPlusRegistersSlewRateViewModel()
        {     
            // Hooks TimerFunction to the base's timer callback.
            OnTimerElapsed = TimerFunction;
        }
        
        private void TimerFunction(Object state)
        {
            if (HasAllQueriesReceived)
            {
                HasAllQueriesReceived = false;

                Programming.QueryVOLTageSLEWUP(GetNonInteractiveMsgOptin((Answer) => UpdateProgVoltageSlewUp(Answer)));

                Programming.QueryVOLTageSLEWDOWN(GetNonInteractiveMsgOptin((Answer) => UpdateProgVoltageSlewDown(Answer)));

                Programming.QueryCURRentSLEWUP(GetNonInteractiveMsgOptin((Answer) => UpdateProgCurrentSlewUp(Answer)));

                Programming.QueryCURRentSLEWDOWN(GetNonInteractiveMsgOptin((Answer) => UpdateProgCurrentSlewDown(Answer)));

                Programming.QuerySYSTemSLEW(GetNonInteractiveMsgOptin((Answer) => UpdateSlewRateMode(Answer)));
            }
        }
    }
}
