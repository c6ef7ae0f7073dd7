/*
 * Code-behind for the logger view that keeps its scroll viewer at the bottom whenever new content
 * makes it taller.
 */
namespace VirtualControlPanel.GUI.Views.FriendlyLogger;

using System;
using System.Windows.Controls;

public partial class FriendlyLoggerView
{
    public FriendlyLoggerView() => this.InitializeComponent();

    private void ScrollViewer_OnScrollChanged(object sender, ScrollChangedEventArgs e)
    {
        // Only a change in content height triggers this, so scrolling by the user (offset changes
        // only) doesn't snap back.
        if(e.OriginalSource is ScrollViewer sc && Math.Abs(e.ExtentHeightChange) > 0)
        {
            sc.ScrollToBottom();
        }
    }
}
