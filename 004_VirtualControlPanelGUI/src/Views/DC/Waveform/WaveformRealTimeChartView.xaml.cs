namespace VirtualControlPanel.GUI.Views.DC.Waveform;

public partial class WaveformRealTimeChartView
{
    /// <summary>Initializes a new instance of the <see cref="WaveformRealTimeChartView"/> class.</summary>
    public WaveformRealTimeChartView()
    {
        // Builds the XAML-defined tree; named elements stay null until this runs.
        this.InitializeComponent();
    }
}
