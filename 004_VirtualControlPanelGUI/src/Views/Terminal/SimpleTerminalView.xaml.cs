using VirtualControlPanel.CrossPlatform.AbstractInterfaces;
using System.Windows;
using System.Windows.Controls;
using VirtualControlPanel.GUI.Behaviors;

namespace VirtualControlPanel.GUI.Views.Terminal
{
    /// <summary>
    /// Interaction logic for SimpleTerminalView.xaml
    /// </summary>
    public partial class SimpleTerminalView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SimpleTerminalView"/> class.
        /// </summary>
        public SimpleTerminalView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Attached in XAML. AutoScroller gets the event source and ExtentHeightChange, which is
        /// non-zero only when the content height changed, not after a plain user scroll.
        /// </summary>
        private void ScrollViewer_OnScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // This function comes from generic automatic scroller behaviour.
            AutoScroller.AutoScroll(e.OriginalSource, e.ExtentHeightChange);
        }

    }
}
