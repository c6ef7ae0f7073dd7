namespace VirtualControlPanel.GUI.Views.InitialSettings;

public partial class AutoDetectView
{
    /// <summary>Initializes a new instance of the <see cref="AutoDetectView" /> class.</summary>
    public AutoDetectView() => this.InitializeComponent();
}
