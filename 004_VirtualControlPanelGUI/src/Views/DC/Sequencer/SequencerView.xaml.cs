namespace VirtualControlPanel.GUI.Views.DC.Sequencer
{
    /// <summary>
    /// Interaction logic for SequencerView.xaml
    /// </summary>
    public partial class SequencerView
    {
        /// <summary>
        /// Internal, so only code in this assembly can create this view.
        /// </summary>
        internal SequencerView()
        {
            this.InitializeComponent();
        }
    }
}
