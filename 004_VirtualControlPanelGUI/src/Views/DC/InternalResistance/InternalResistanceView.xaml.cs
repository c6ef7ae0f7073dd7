namespace VirtualControlPanel.GUI.Views.DC.InternalResistance
{
    /// <summary>
    /// Interaction logic for InternalResistanceView.xaml
    /// </summary>
    public partial class InternalResistanceView
    {
        /// <summary>
        /// Internal, so only code in this assembly can create this view.
        /// </summary>
        internal InternalResistanceView()
        {
            this.InitializeComponent();
        }
    }
}
