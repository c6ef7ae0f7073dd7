namespace VirtualControlPanel.GUI.Views.InitialSettings;

public partial class SimulatorView
{
    /// <summary>Initializes a new instance of the <see cref="SimulatorView" /> class.</summary>
    public SimulatorView() => this.InitializeComponent();
}
