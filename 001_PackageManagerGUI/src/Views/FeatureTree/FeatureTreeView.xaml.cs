/*
 * Code-behind for the feature tree that marks item double-clicks as handled so they stop routing
 * further.
 */
using System.Windows.Input;

namespace PackageManager.GUI.Views.FeatureTree;

/// <summary>
/// Interaction logic for FeatureTree.xaml
/// </summary>
public partial class FeatureTreeView
{
    public FeatureTreeView()
    {
        InitializeComponent();
    }

    private void OnItemMouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
        e.Handled = true;
    }
}
