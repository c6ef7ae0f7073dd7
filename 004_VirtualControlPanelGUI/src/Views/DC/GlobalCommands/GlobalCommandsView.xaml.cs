namespace VirtualControlPanel.GUI.Views.DC.GlobalCommands
{
    /// <summary>
    /// Interaction logic for GlobalCommandsView.xaml
    /// </summary>
    public partial class GlobalCommandsView
    {
        /// <summary>
        /// Internal, so only code in this assembly can create this view.
        /// </summary>
        internal GlobalCommandsView()
        {
            this.InitializeComponent();
        }
    }
}
