/*
 * Polls UVL, foldback mode and OVP for the SCPI-language variant through the shared base handlers,
 * with no foldback-delay row; the constructor hooks TimerFunction into the base timer.
 */
using System.Windows;
using FenleVik.CoreHelpers.UI;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.GUI.ViewModels.Base;
using VirtualControlPanel.Products.Enums;

namespace VirtualControlPanel.GUI.ViewModels.DC.Protection.Genesys
{
    internal class GenesysSCPIProtectionViewModel : BaseGenesysProtectionViewModel
    {
         public GenesysSCPIProtectionViewModel() : base()
        {
            OnTimerElapsed = TimerFunction;
        }
        private void TimerFunction(object a)
        {
            if(HasAllQueriesReceived)
            {
                //to prevent miss in read at the beginning
                HasAllQueriesReceived = false;

                // These queries go out only after the previous round's answers have all arrived,
                // and each answer feeds its own base update method.
                Programming.QueryVOLTagePROTectionLOWLEVel(GetNonInteractiveMsgOptin(UpdateProgUVL));
                Programming.QueryOUTPutPROTectionFOLDback(GetNonInteractiveMsgOptin(UpdateProgFoldbackMode));
                Programming.QueryVOLTagePROTectionLEVel(GetNonInteractiveMsgOptin(UpdateProgOVP));
            }
        }
    }
}
