namespace VirtualControlPanel.GUI.Views.QuickBar;

public partial class QuickBarView
{
    /// <summary>Initializes a new instance of the <see cref="QuickBarView"/> class.</summary>
    internal QuickBarView() => this.InitializeComponent();
}
