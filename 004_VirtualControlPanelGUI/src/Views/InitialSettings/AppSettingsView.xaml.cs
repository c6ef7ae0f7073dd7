namespace VirtualControlPanel.GUI.Views.InitialSettings;

public partial class AppSettingsView
{
    /// <summary>Initializes a new instance of the <see cref="AppSettingsView" /> class.</summary>
    public AppSettingsView() => this.InitializeComponent();
}
