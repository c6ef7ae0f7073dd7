/*
 * Miscellaneous panel model that polls only two values on its timer and adds a factory-reset
 * button. Each timer tick, when the previous round has been answered, sends the power-on output
 * query and the remote-control query as non-interactive messages. Their answers go to the base
 * class's update methods. The reset command is created once on first access and forwards to the
 * base reset handler, and the button is made visible whenever the class is initialised.
 */
using System.Windows;
using System.Windows.Input;
using FenleVik.WindowsHelpers;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.DeviceAccess.PublicMessages;

namespace VirtualControlPanel.GUI.ViewModels.DC.Miscellaneous.GenesysPlus
{
    class GenesysPlusGENMiscellaneousViewModel : BaseGenesysPlusMiscellaneousViewModel
    {

        #region Private Fields

        private ICommand factoryResetDefaultCommand;
        private Visibility factoryResetVisibility;

        #endregion Private Fields

        #region Public Contructors

        /// <summary>
        /// Initializes a new instance of the class <see cref="GenesysPlusGENMiscellaneousViewModel"/>
        /// </summary>
        public GenesysPlusGENMiscellaneousViewModel()
        {
            // The base timer invokes this delegate, so assigning it here decides which queries
            // this panel polls.
            this.OnTimerElapsed = this.TimerFunction;
        }

        private void TimerFunction(object x)
        {
            if (this.HasAllQueriesReceived)
            {
                // The flag is cleared before sending, so later ticks do nothing until it is set
                // true again; this keeps query rounds from overlapping.
                this.HasAllQueriesReceived = false;

                this.Programming.QueryOUTPutPON(this.GetNonInteractiveMsgOptin(this.UpdateAutoMode));
                this.Programming.QuerySYSTemREMote(this.GetNonInteractiveMsgOptin(this.UpdateControlMode));
            }
        }

        #endregion Public Contructors

        #region Public Properties

        /// <summary>
        ///  Gets the CommanFactory reset default
        /// </summary>
        public ICommand FactoryResetDefaultCommand
        {
            get
            {
                if (this.factoryResetDefaultCommand == null)
                {
                    // Created lazily and cached, so every binding receives the same command
                    // instance.
                    this.factoryResetDefaultCommand = new RelayCommand(this.FactoryResetDefaultExecute);
                }

                return this.factoryResetDefaultCommand;
            }
        }

        /// <summary>
        /// Factory reset default function
        /// </summary>
        /// <param name="_"></param>
        private void FactoryResetDefaultExecute(object _)
        {
            // No command parameter is forwarded; the base handler receives null.
            this.OnFactoryResetButton(null);
        }

        public Visibility FactoryResetVisibility
        {
            get
            {
                return this.factoryResetVisibility;
            }

            set
            {
                this.factoryResetVisibility = value;
                this.OnPropertyChanged(nameof(this.FactoryResetVisibility));
            }
        }

        /// <summary>
        /// Returns the tooltip for the back to factoury default settings
        /// </summary>
        public string FactoryResetDefaultToolTip
        {
            get
            {
                return "Restore factory default parameters and set communication interface to USB.";
            }
        }

        #endregion Public Properties

        #region Protected Overrides

        /// <summary>
        /// Initialze class function
        /// </summary>
        /// <param name="ConnectionState"></param>
        protected override void InitialClass(bool ConnectionState)
        {
            base.InitialClass(ConnectionState);
            // The button is shown after base initialisation, whatever the connection state
            // argument is.
            this.FactoryResetVisibility = Visibility.Visible;
        }

        #endregion Protected Overrides
    }
}
