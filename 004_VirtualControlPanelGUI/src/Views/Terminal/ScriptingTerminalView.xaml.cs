using System.Windows;
using System.Windows.Controls;
using VirtualControlPanel.CrossPlatform.AbstractInterfaces;
using VirtualControlPanel.GUI.Behaviors;

namespace VirtualControlPanel.GUI.Views.Terminal
{
    /// <summary>
    /// Interaction logic for ScriptingTerminalView.xaml
    /// </summary>
    public partial class ScriptingTerminalView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScriptingTerminalView"/> class.
        /// </summary>
        public ScriptingTerminalView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Attached in XAML. ExtentHeightChange is zero when only the scroll offset moved and
        /// non-zero when the content height changed; AutoScroller decides from that.
        /// </summary>
        private void ScrollViewer_OnScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // This function comes from generic automatic scroller behaviour.
            AutoScroller.AutoScroll(e.OriginalSource, e.ExtentHeightChange);
        }
    }
}
