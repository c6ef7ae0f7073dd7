namespace VirtualControlPanel.GUI.Views.DC.SAS;

using System.Windows;
using MahApps.Metro.Controls;

public partial class SASView
{
    /// <summary>Initializes a new instance of the <see cref="SASView"/> class.</summary>
    public SASView() => this.InitializeComponent();
}
