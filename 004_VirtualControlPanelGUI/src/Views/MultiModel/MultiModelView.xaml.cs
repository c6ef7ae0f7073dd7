namespace VirtualControlPanel.GUI.Views.MultiModel;

public partial class MultiModelView
{
    /// <summary>Initializes a new instance of the <see cref="MultiModelView"/> class.</summary>
    public MultiModelView() => this.InitializeComponent();
}
