namespace VirtualControlPanel.GUI.Views.DC.Waveform;

using MahApps.Metro.Controls;

public partial class WaveformView
{
    /// <summary>Initializes a new instance of the <see cref="WaveformView"/> class.</summary>
    public WaveformView() => this.InitializeComponent();
}
