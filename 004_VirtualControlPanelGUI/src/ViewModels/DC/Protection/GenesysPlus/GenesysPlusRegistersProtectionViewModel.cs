using System.Windows.Input;
using FenleVik.WindowsHelpers;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.GUI.ViewModels.Base;

namespace VirtualControlPanel.GUI.ViewModels.DC.Protection.GenesysPlus
{
    #region GenesysPlusRegistersProtectionViewModel

    /// <summary>
    /// This class provides the bindable(to View) protection interface for Genesys+ in SCPI over register access mode
    /// </summary>
    internal class GenesysPlusRegistersProtectionViewModel : FullBaseGenesysPlusProtectionViewModel
    {
        /// <summary>
        /// Factor between the seconds shown on screen and the device's integer tenths; for example,
        /// 2.5 s is sent as 25, and a reply of 25 is shown as 2.5.
        /// </summary>
        const int ConverFromGENToSCPIScale = 10;
        /// <summary>
        /// A separate field from the base one, so this override builds its own command that calls
        /// the scaled SetUVLDelayExecute.
        /// </summary>
        private ICommand setUVLDelayCommand;
        private ICommand setFoldbackDelayCommand;

        public GenesysPlusRegistersProtectionViewModel()
            : base()
        {
            // Polling is driven by this class's TimerFunction, not the base one.
            this.OnTimerElapsed = new TimerCallBack(this.TimerFunction);
        }

        #region ICommand
        /// <summary>
        /// Command to set UVL delay
        /// </summary>
        public override ICommand SetUVLDelayCommand
        {
            get
            {
                if (this.setUVLDelayCommand == null)
                {
                    this.setUVLDelayCommand = new RelayCommand(param => this.SetUVLDelayExecute(param));
                }
                return this.setUVLDelayCommand;
            }
        }

        /// <summary>
        /// This is the command method for SetUVLDelayCommand.
        /// </summary>
        /// <param name="a"></param>
        protected override void SetUVLDelayExecute(object a)
        {
            // Text that does not parse, including Max and Min, sends nothing.
            if (double.TryParse(InputUVLDelay, out var parseResult) == true)
            {
                // The cast truncates toward zero, so 0.25 becomes 2 and is shown as 0.2 after the
                // read-back.
                int delay = (int)(parseResult * ConverFromGENToSCPIScale);
                this.Programming.SetVOLTagePROTectionLOWDELay(delay.ToString(), this.GetInteractiveMsgOptin(this.IsSetVOLTagePROTectionLOWDELayAccepted));
            }
        }
        /// <summary>
        /// Command to set foldback delay
        /// </summary>
        public override ICommand SetFoldbackDelayCommand
        {
            get
            {
                if (this.setFoldbackDelayCommand == null)
                {
                    this.setFoldbackDelayCommand = new RelayCommand(param => this.SetFoldbackDelayExecute(param));
                }
                return this.setFoldbackDelayCommand;
            }
        }

        /// <summary>
        /// This ie the command method for SetFoldbackCommand.
        /// </summary>
        /// <param name="a">Parameter defined in the RelayCommand</param>
        private void SetFoldbackDelayExecute(object a)
        {
            if (double.TryParse(InputFoldbackDelay, out var parseResult) == true)
            {
                // The same tenths scaling and truncation as the UVL delay; for example, 1.37 s is
                // sent as 13.
                int delay = (int)(parseResult * ConverFromGENToSCPIScale);
                this.Programming.SetOUTPutPROTectionFOLDbackDELay(delay.ToString(), this.GetInteractiveMsgOptin(this.IsSetOUTPutPROTectionFOLDbackDELayAccepted));
            }
        }

        protected override void UpdateProgUVLDelay(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage ReceivedMessage)
            {
                string parameter = ReceivedMessage.GetAnswer();
                if (double.TryParse(parameter, out var parseResult) == true)
                {
                    // The reply is always rewritten in seconds, for example 25 becomes "2.5",
                    // unlike the base version, which skips unchanged values.
                    ProgUVLDelay = (parseResult / ConverFromGENToSCPIScale).ToString();
                }
            }
        }

        protected override void UpdateProgFoldbackDelay(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage ReceivedMessage)
            {
                string parameter = ReceivedMessage.GetAnswer();
                if (double.TryParse(parameter, out var parseResult) == true)
                {
                    ProgFoldbackDelay = (parseResult / ConverFromGENToSCPIScale).ToString();
                }
            }
        }
        #endregion ICommandInterface

        /// <summary>
        /// Do routine queries
        /// </summary>
        /// <param name="a"></param>
        private void TimerFunction(object a)
        {
            // Protection: do nothing if query is not complete
            // If you don't protect the frequent queries, the GPIB controller can't seem to keep up.
            if (this.HasAllQueriesReceived == true)
            {
                // Cleared before sending so a later tick cannot queue another batch while these
                // replies are still pending.
                this.HasAllQueriesReceived = false;

                this.Programming.QueryVOLTagePROTectionLEVel(this.GetNonInteractiveMsgOptin(this.UpdateProgOVP));
                this.Programming.QueryVOLTagePROTectionLOWLEVel(this.GetNonInteractiveMsgOptin(this.UpdateProgUVL));
                this.Programming.QueryVOLTagePROTectionLOWDELay(this.GetNonInteractiveMsgOptin(this.UpdateProgUVLDelay));
                this.Programming.QueryVOLTagePROTectionLOWSTATe(this.GetNonInteractiveMsgOptin(this.UpdateUVP));

                // GenesysPlus register programming uses GEN upper protocol, GEN set foldback delay command is a bit different from GenesysPlus SCPI upper protocol
                // It takes a integer value of 0.1 Sec scale (for example 2 =0.2 Sec), where GenesysPlus SCPI is just double value of scale 1 Sec (e.g 2 = 2 Sec) 
                this.Programming.QueryOUTPutPROTectionFOLDbackDELay(this.GetNonInteractiveMsgOptin(this.UpdateProgFoldbackDelay));
                // The order of queries is only the order they are sent; each reply goes to its own
                // update handler.
                this.Programming.QueryOUTPutPROTectionFOLDback(this.GetNonInteractiveMsgOptin(this.UpdateProgFoldbackMode));
            }
        }

    }
    #endregion GenesysPlusRegistersProtectionViewModel
}
