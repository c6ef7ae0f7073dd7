namespace VirtualControlPanel.GUI.Views.DC.Waveform;

using System.Windows;
using System.Windows.Controls;
using MahApps.Metro.SimpleChildWindow;

public partial class CreateWaveChartView
{
    /// <summary>Initializes a new instance of the <see cref="CreateWaveChartView"/> class.</summary>
    public CreateWaveChartView()
    {
        // Loads the XAML and creates named elements; code using those elements must follow this
        // call.
        this.InitializeComponent();
    }
}
