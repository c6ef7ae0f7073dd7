/*
 * On each timer tick, polls the device with five separate non-interactive queries, and each reply
 * goes to the matching base update method. The gate is cleared before sending and reopens when
 * UpdateInternalResistanceState handles the state reply, the last of the five queued, so polling
 * rounds do not overlap.
 */
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.DeviceAccess.PublicMessages;

namespace VirtualControlPanel.GUI.ViewModels.DC.InternalResistance.GenesysPlus
{
    internal class GenesysPlusRegistersInternalResistanceViewModel : BaseGenesysPlusInternalResistanceViewModel
    {
        public GenesysPlusRegistersInternalResistanceViewModel(InternalResistanceChartViewModel internalResistanceChartViewModel) : base(internalResistanceChartViewModel)
        {
            OnTimerElapsed = TimerFunction;
        }

        /// <summary>
        /// Skips the tick entirely while the previous round is still open.
        /// </summary>
        private void TimerFunction(object a)
        {
            if (HasAllQueriesReceived)
            {
                HasAllQueriesReceived = false;

                Programming.QueryVOLTage(GetNonInteractiveMsgOptin(UpdateProgVoltage));
                Programming.QueryCURRent(GetNonInteractiveMsgOptin(UpdateProgCurrent));
                Programming.QueryMEASureCURRent(GetNonInteractiveMsgOptin(UpdateMeasuredCurrent));
                Programming.QuerySYSTemRIN(GetNonInteractiveMsgOptin(UpdateProgInternalResistanceValue));
                Programming.QuerySYSTemRINSTATe(GetNonInteractiveMsgOptin(UpdateInternalResistanceState));
            }
        }
    }
}
