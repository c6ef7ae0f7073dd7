namespace VirtualControlPanel.GUI.Views.DC.Protection
{
    /// <summary>
    /// Interaction logic for ProtectionView.xaml
    /// </summary>
    public partial class ProtectionView
    {
        /// <summary>
        /// Internal, so only code in this assembly can create this view.
        /// </summary>
        internal ProtectionView()
        {
            this.InitializeComponent();
        }
    }
}
