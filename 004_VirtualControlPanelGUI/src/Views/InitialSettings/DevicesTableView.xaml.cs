namespace VirtualControlPanel.GUI.Views.InitialSettings;

public partial class DevicesTableView
{
    /// <summary>Initializes a new instance of the <see cref="DevicesTableView" /> class.</summary>
    public DevicesTableView() => this.InitializeComponent();
}
