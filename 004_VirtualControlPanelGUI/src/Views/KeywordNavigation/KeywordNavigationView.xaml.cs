namespace VirtualControlPanel.GUI.Views.KeywordNavigation;

public partial class KeywordNavigationView
{
    /// <summary>Initializes a new instance of the <see cref="KeywordNavigationView" /> class.</summary>
    public KeywordNavigationView() => this.InitializeComponent();
}
