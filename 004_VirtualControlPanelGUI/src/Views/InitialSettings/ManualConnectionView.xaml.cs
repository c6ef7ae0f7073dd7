namespace VirtualControlPanel.GUI.Views.InitialSettings;

public partial class ManualConnectionView
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ManualConnectionView"/> class.
    /// </summary>
    public ManualConnectionView()
    {
        // Loads the XAML markup; named elements exist only after this call.
        this.InitializeComponent();
    }
}
