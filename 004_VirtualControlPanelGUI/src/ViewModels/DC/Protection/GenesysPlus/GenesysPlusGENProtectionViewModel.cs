using System.Windows.Input;
using FenleVik.WindowsHelpers;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.GUI.ViewModels.Base;

namespace VirtualControlPanel.GUI.ViewModels.DC.Protection.GenesysPlus
{
    #region GenesysPlusGENPProtectionViewModel

    /// <summary>
    /// This class provides the bindable(to View) protection interface for Genesys+ GenesysPlus command set
    /// </summary>
    internal class GenesysPlusGENProtectionViewModel : BaseGenesysPlusProtectionViewModel
    {
        /// <summary>
        /// The foldback delay travels in tenths of a second; for example, 0.5 s is sent as 5, and a
        /// reply of 5 is shown as 0.5.
        /// </summary>
        private const int ConverFromGENToSCPIScale = 10;
        private ICommand setFoldbackDelayCommand;

        /// <summary>
        /// Derives from the plain base class, so this protocol has no UVL delay or clear-faults
        /// controls.
        /// </summary>
        public GenesysPlusGENProtectionViewModel()
            : base()
        {
            // Polling is driven by this class's TimerFunction.
            this.OnTimerElapsed = new TimerCallBack(this.TimerFunction);
        }

        #region ICommand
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
                // Fractions smaller than a tenth are dropped by the int cast; for example, 0.59 is
                // sent as 5.
                int delay = (int)(parseResult * ConverFromGENToSCPIScale);
                this.Programming.SetOUTPutPROTectionFOLDbackDELay(delay.ToString(), this.GetInteractiveMsgOptin(this.IsSetOUTPutPROTectionFOLDbackDELayAccepted));
            }
        }

        /// <summary>
        /// Is OUTPutPROTectionFOLDbackDELay set command accepted
        /// </summary>
        /// <param name="Answer">Answer</param>
        private void IsSetOUTPutPROTectionFOLDbackDELayAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage ReceivedMessage)
                {
                    // The delay is read back only after the device accepts it, so the display
                    // reflects the stored value.
                    if (ReceivedMessage.IsCommandAccepted() == true)
                    {
                        Programming.QueryOUTPutPROTectionFOLDbackDELay(this.GetInteractiveMsgOptin(this.UpdateProgFoldbackDelay));
                    }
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
                // Cleared before sending so overlapping ticks skip until the batch completes.
                this.HasAllQueriesReceived = false;

                // The UVL delay is not polled here, since this class has no UVL delay control.
                this.Programming.QueryVOLTagePROTectionLOWLEVel(this.GetNonInteractiveMsgOptin(this.UpdateProgUVL));
                this.Programming.QueryVOLTagePROTectionLOWSTATe(this.GetNonInteractiveMsgOptin(this.UpdateUVP));

                // GenesysPlus command set use 0.1 scale delay setting command(example 5 = 0.5 S)
                this.Programming.QueryOUTPutPROTectionFOLDbackDELay(this.GetNonInteractiveMsgOptin(this.UpdateProgFoldbackDelay));
                this.Programming.QueryOUTPutPROTectionFOLDback(this.GetNonInteractiveMsgOptin(this.UpdateProgFoldbackMode));

                // Putting VOLT read at last to fix a IETI missing second receiving issue
                this.Programming.QueryVOLTagePROTectionLEVel(this.GetNonInteractiveMsgOptin(this.UpdateProgOVP));
            }
        }

    }
    #endregion GenesysPlusGENPProtectionViewModel
}
