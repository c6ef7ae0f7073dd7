namespace VirtualControlPanel.GUI.Views.DC.SlewRate;

using MahApps.Metro.Controls;

/// <summary>
/// Interaction logic for SlewRateView.xaml
/// </summary>
public partial class SlewRateView
{
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="SlewRateView"/> class.
    /// </summary>
    internal SlewRateView() => this.InitializeComponent();

    #endregion
}
