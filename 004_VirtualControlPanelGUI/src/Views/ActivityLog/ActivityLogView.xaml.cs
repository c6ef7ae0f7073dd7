/*
 * Code-behind for the activity log view; its only work is loading its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace VirtualControlPanel.GUI.Views.ActivityLog
{
    /// <summary>
    /// Interaction logic for ActivityLogView.xaml
    /// </summary>
    public partial class ActivityLogView
    {
        public ActivityLogView()
        {
            this.InitializeComponent();
        }
    }
}
