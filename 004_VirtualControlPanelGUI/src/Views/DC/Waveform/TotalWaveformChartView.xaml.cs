namespace VirtualControlPanel.GUI.Views.DC.Waveform;

public partial class TotalWaveformChartView
{
    /// <summary>Initializes a new instance of the <see cref="TotalWaveformChartView"/> class.</summary>
    public TotalWaveformChartView()
    {
        // Loads the XAML markup; named elements exist only after this call.
        this.InitializeComponent();
    }
}
