namespace VirtualControlPanel.GUI.Views.FriendlyLogger;

using MahApps.Metro.SimpleChildWindow;

public partial class FriendlyLoggerSettingsView
{
    /// <summary>Initializes a new instance of the <see cref="FriendlyLoggerSettingsView"/> class.</summary>
    public FriendlyLoggerSettingsView() => this.InitializeComponent();
}
