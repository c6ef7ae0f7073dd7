// Stand-in for MahApps.Metro.Controls.Flyout and FlyoutsControl: a panel over the window content
// that is shown while IsOpen is true. It opens and closes without animation, so OpeningFinished
// and ClosingFinished are raised as soon as IsOpen changes.
using System.Windows;
using System.Windows.Controls;

namespace MahApps.Metro.Controls
{
    public class Flyout : HeaderedContentControl
    {
        public static readonly DependencyProperty IsOpenProperty =
            DependencyProperty.Register(nameof(IsOpen), typeof(bool), typeof(Flyout),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsOpenChanged));

        public static readonly RoutedEvent OpeningFinishedEvent =
            EventManager.RegisterRoutedEvent(nameof(OpeningFinished), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Flyout));

        public static readonly RoutedEvent ClosingFinishedEvent =
            EventManager.RegisterRoutedEvent(nameof(ClosingFinished), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Flyout));

        public Flyout()
        {
            Visibility = Visibility.Collapsed;
        }

        public bool IsOpen
        {
            get { return (bool)GetValue(IsOpenProperty); }
            set { SetValue(IsOpenProperty, value); }
        }

        public event RoutedEventHandler OpeningFinished
        {
            add { AddHandler(OpeningFinishedEvent, value); }
            remove { RemoveHandler(OpeningFinishedEvent, value); }
        }

        public event RoutedEventHandler ClosingFinished
        {
            add { AddHandler(ClosingFinishedEvent, value); }
            remove { RemoveHandler(ClosingFinishedEvent, value); }
        }

        private static void OnIsOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var flyout = (Flyout)d;
            bool open = (bool)e.NewValue;
            flyout.Visibility = open ? Visibility.Visible : Visibility.Collapsed;
            flyout.RaiseEvent(new RoutedEventArgs(open ? OpeningFinishedEvent : ClosingFinishedEvent, flyout));
        }
    }

    /// <summary>Holds the window's flyouts, all in one cell so each one lies over the content.</summary>
    public class FlyoutsControl : ItemsControl
    {
        private static readonly ItemsPanelTemplate OverlayPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(Grid)));

        public FlyoutsControl()
        {
            ItemsPanel = OverlayPanel;
        }
    }
}
