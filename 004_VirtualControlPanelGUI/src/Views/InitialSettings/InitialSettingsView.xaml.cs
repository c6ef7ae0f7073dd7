namespace VirtualControlPanel.GUI.Views.InitialSettings;

public partial class InitialSettingsView
{
    /// <summary>Initializes a new instance of the <see cref="InitialSettingsView" /> class.</summary>
    internal InitialSettingsView() => this.InitializeComponent();
}
