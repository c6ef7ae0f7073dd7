// Stand-in for MahApps.Metro.Controls.MetroWindow: a plain WPF window in the application's theme
// (the default theme is applied when none is in force) that can hide its title bar and shows its
// Flyouts layer over the window content.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using ControlzEx.Theming;

namespace MahApps.Metro.Controls
{
    public class MetroWindow : Window
    {
        public static readonly DependencyProperty ShowTitleBarProperty =
            DependencyProperty.Register(nameof(ShowTitleBar), typeof(bool), typeof(MetroWindow),
                new PropertyMetadata(true, OnShowTitleBarChanged));

        public static readonly DependencyProperty FlyoutsProperty =
            DependencyProperty.Register(nameof(Flyouts), typeof(FlyoutsControl), typeof(MetroWindow),
                new PropertyMetadata(null));

        private static readonly ControlTemplate WindowTemplate = CreateTemplate();

        public MetroWindow()
        {
            Template = WindowTemplate;
            if (Application.Current != null)
            {
                ThemeManager.Current.DetectTheme();
            }
            SetResourceReference(BackgroundProperty, "MahApps.Brushes.ThemeBackground");
            SetResourceReference(ForegroundProperty, "MahApps.Brushes.ThemeForeground");
        }

        /// <summary>Without a title bar the window has no system frame (WindowStyle None).</summary>
        public bool ShowTitleBar
        {
            get { return (bool)GetValue(ShowTitleBarProperty); }
            set { SetValue(ShowTitleBarProperty, value); }
        }

        public FlyoutsControl Flyouts
        {
            get { return (FlyoutsControl)GetValue(FlyoutsProperty); }
            set { SetValue(FlyoutsProperty, value); }
        }

        private static void OnShowTitleBarChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((Window)d).WindowStyle = (bool)e.NewValue ? WindowStyle.SingleBorderWindow : WindowStyle.None;
        }

        /// <summary>
        /// The window content, and above it in the same cell the Flyouts control.
        /// </summary>
        private static ControlTemplate CreateTemplate()
        {
            var root = new FrameworkElementFactory(typeof(Grid));
            root.SetValue(Panel.BackgroundProperty, new TemplateBindingExtension(BackgroundProperty));

            var decorator = new FrameworkElementFactory(typeof(AdornerDecorator));
            decorator.AppendChild(new FrameworkElementFactory(typeof(ContentPresenter)));
            root.AppendChild(decorator);

            var flyouts = new FrameworkElementFactory(typeof(ContentPresenter));
            flyouts.SetValue(ContentPresenter.ContentProperty, new TemplateBindingExtension(FlyoutsProperty));
            root.AppendChild(flyouts);

            return new ControlTemplate(typeof(MetroWindow)) { VisualTree = root };
        }
    }
}
