/*
 * Polls a Genesys+ device for its analog programming state. The constructor installs TimerFunction
 * as the OnTimerElapsed handler, and each tick sends a batch of eleven non-interactive queries
 * whose Update callbacks refresh the bound properties.
 */
using System.Windows;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.DeviceAccess.PublicMessages;

namespace VirtualControlPanel.GUI.ViewModels.DC.AnalogPrograming.GenesysPlus
{
    internal class GenesysPlusRegistersAnalogProgramingViewModel : FullBaseGenesysPlusAnalogProgramingViewModel
    {
        public GenesysPlusRegistersAnalogProgramingViewModel()
        {
            OnTimerElapsed = TimerFunction;
        }
        private void TimerFunction(object a)
        {
            // HasAllQueriesReceived is cleared before the batch is sent. While it stays false,
            // later ticks send nothing, so a new batch is not queued on top of an outstanding one.
            if (HasAllQueriesReceived)
            {
                HasAllQueriesReceived = false;

                Programming.QuerySYSTemRANGe(GetNonInteractiveMsgOptin(UpdateProgramingRange));
                Programming.QueryOUTPutRELay1(GetNonInteractiveMsgOptin(UpdateRelay1State));
                Programming.QueryOUTPutRELay2(GetNonInteractiveMsgOptin(UpdateRelay2State));
                Programming.QueryOUTPutENA(GetNonInteractiveMsgOptin(UpdateENAState));
                Programming.QueryOUTPutENAPOLarity(GetNonInteractiveMsgOptin(UpdateENAPol));
                Programming.QueryVOLTageEXTernalMODE(GetNonInteractiveMsgOptin(UpdateVoltageExternalMode));
                Programming.QueryCURRentEXTernalMODE(GetNonInteractiveMsgOptin(UpdateCurrentExternalMode));
                Programming.QueryCURRentEXTernalLIMit(GetNonInteractiveMsgOptin(UpdateCurrentExternalLimitState));
                Programming.QuerySTATusOPERationCONDition(GetNonInteractiveMsgOptin(UpdateLOCStatus));
                Programming.QuerySYSTemPSOKDELay(GetNonInteractiveMsgOptin(UpdateProgPSOKDelay));
                Programming.QueryOUTPutILC(GetNonInteractiveMsgOptin(UpdateILCState));
            }
        }
    }

}
