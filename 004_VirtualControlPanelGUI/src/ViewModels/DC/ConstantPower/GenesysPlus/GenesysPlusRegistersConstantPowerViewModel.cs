using VirtualControlPanel.DeviceAccess;

namespace VirtualControlPanel.GUI.ViewModels.DC.ConstantPower.GenesysPlus
{
    /// <summary>
    /// Implements the <see cref="BaseGenesysPlusSCPIConstantPowerViewModel" />
    /// </summary>
    /// <seealso cref="BaseGenesysPlusSCPIConstantPowerViewModel" />
    internal class GenesysPlusRegistersConstantPowerViewModel : BaseGenesysPlusSCPIConstantPowerViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GenesysPlusRegistersConstantPowerViewModel"/> class.
        /// </summary>
        /// <param name="genesysPlusSCPIConstantPowerViewModel">The constant power chart view model.</param>
        public GenesysPlusRegistersConstantPowerViewModel(ConstantPowerChartViewModel genesysPlusSCPIConstantPowerViewModel)
            : base(genesysPlusSCPIConstantPowerViewModel)
        {
            // Polling uses one query per value, each with its own callback.
            OnTimerElapsed = TimerFunction;
        }

        /// <summary>
        /// Routines the timer function.
        /// </summary>
        /// <param name="state">The timer state.</param>
        private void TimerFunction(object state)
        {
            // This skips a tick while the previous poll is still pending, so polls never overlap.
            // The flag is set back to true only by UpdateConstantPowerState.
            if (HasAllQueriesReceived)
            {
                HasAllQueriesReceived = false;

                RefreshChart();

                Programming.QueryVOLTage(
                    GetNonInteractiveMsgOptin(UpdateProgVoltage));

                Programming.QueryCURRent(
                    GetNonInteractiveMsgOptin(UpdateProgCurrent));

                Programming.QueryMEASureVOLTage(
                    GetNonInteractiveMsgOptin(UpdateMeasuredVoltage));

                Programming.QueryMEASureCURRent(
                    GetNonInteractiveMsgOptin(UpdateMeasuredCurrent));

                Programming.QueryPOWer(
                    GetNonInteractiveMsgOptin(UpdateProgConstantPowerValue));

                // This must stay the last query, because its callback re-arms the timer. Moving it
                // earlier could start a new poll before the others are answered.
                Programming.QueryPOWerSTATe(
                    GetNonInteractiveMsgOptin(UpdateConstantPowerState));
            }
        }
    }
}
