namespace VirtualControlPanel.GUI.Views.DC.Sequencer;

public partial class SequencerRealTimeChartView
{
    /// <summary>Initializes a new instance of the <see cref="SequencerRealTimeChartView"/> class.</summary>
    public SequencerRealTimeChartView()
    {
        // Builds the XAML-defined tree; named elements stay null until this runs.
        this.InitializeComponent();
    }
}
