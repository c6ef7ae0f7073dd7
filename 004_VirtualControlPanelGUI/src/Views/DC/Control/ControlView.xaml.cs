namespace VirtualControlPanel.GUI.Views.DC.Control
{
    /// <summary>
    /// Interaction logic for ControlView.xaml
    /// </summary>
    public partial class ControlView
    {
        /// <summary>
        /// Internal, so only code in this assembly can create this view.
        /// </summary>
        internal ControlView()
        {
            this.InitializeComponent();
        }
    }
}
