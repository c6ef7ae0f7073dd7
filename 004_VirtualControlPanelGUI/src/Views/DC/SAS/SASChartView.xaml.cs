namespace VirtualControlPanel.GUI.Views.DC.SAS;

public partial class SASChartView
{
    /// <summary>Initializes a new instance of the <see cref="SASChartView"/> class.</summary>
    public SASChartView() => this.InitializeComponent();
}
