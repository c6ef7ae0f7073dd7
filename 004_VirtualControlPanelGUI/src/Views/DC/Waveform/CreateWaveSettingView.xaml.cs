namespace VirtualControlPanel.GUI.Views.DC.Waveform;

using MahApps.Metro.SimpleChildWindow;

public partial class CreateWaveSettingView
{
    /// <summary>Initializes a new instance of the <see cref="CreateWaveSettingView"/> class.</summary>
    public CreateWaveSettingView() => this.InitializeComponent();
}
