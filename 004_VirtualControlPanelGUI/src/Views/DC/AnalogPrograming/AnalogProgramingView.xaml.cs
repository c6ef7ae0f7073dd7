namespace VirtualControlPanel.GUI.Views.DC.AnalogPrograming
{
    /// <summary>
    /// Interaction logic for AnalogProgramingView.xaml
    /// </summary>
    public partial class AnalogProgramingView
    {
        /// <summary>
        /// Internal, so only code in this assembly can create this view.
        /// </summary>
        internal AnalogProgramingView()
        {
            this.InitializeComponent();
        }
    }
}
