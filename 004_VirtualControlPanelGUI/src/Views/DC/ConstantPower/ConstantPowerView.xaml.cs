namespace VirtualControlPanel.GUI.Views.DC.ConstantPower
{
    /// <summary>
    /// Interaction logic for ConstantPowerView.xaml
    /// </summary>
    public partial class ConstantPowerView
    {
        /// <summary>
        /// Internal, so only code in this assembly can create this view.
        /// </summary>
        internal ConstantPowerView()
        {
            this.InitializeComponent();
        }
    }
}
