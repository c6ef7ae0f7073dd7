/*
 * Scrolls a ScrollViewer to its bottom whenever its content extent height has changed.
 */
using System;
using System.Windows.Controls;

namespace VirtualControlPanel.GUI.Behaviors;

public static class AutoScroller
{
    public static void AutoScroll(object obj, double ExtentHeightChange)
    {
        ScrollViewer? myScrollViewer = obj as ScrollViewer;
        if (myScrollViewer != null)
        {
            // Any nonzero change, growing or shrinking, triggers the scroll.
            if (Math.Abs(ExtentHeightChange) > 0.0)
            {
                myScrollViewer.ScrollToBottom();
            }
        }
    }
}
