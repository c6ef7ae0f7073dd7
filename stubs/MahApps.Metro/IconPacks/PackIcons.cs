// Stand-in for MahApps.Metro.IconPacks: the icon controls and the kinds the parts use. The icon
// shapes are not here, so an icon draws the name of its kind, scaled into its box.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MahApps.Metro.IconPacks
{
    public abstract class PackIconBase : Control
    {
        protected PackIconBase()
        {
            Width = 16;
            Height = 16;
            Foreground = SystemColors.ControlTextBrush;
        }

        /// <summary>The text drawn for the current kind.</summary>
        protected abstract string KindName { get; }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            string name = KindName;
            if (string.IsNullOrEmpty(name) || ActualWidth <= 0 || ActualHeight <= 0)
            {
                return;
            }
            var text = new FormattedText(name, CultureInfo.CurrentUICulture, FlowDirection.LeftToRight,
                new Typeface(FontFamily, FontStyle, FontWeight, FontStretch), 12, Foreground, 1.0);
            double scale = Math.Min(ActualWidth / Math.Max(text.Width, 1), ActualHeight / Math.Max(text.Height, 1));
            drawingContext.PushTransform(new ScaleTransform(scale, scale));
            drawingContext.DrawText(text, new Point(0, 0));
            drawingContext.Pop();
        }
    }

    public abstract class PackIconControl<TKind> : PackIconBase where TKind : struct
    {
        public static readonly DependencyProperty KindProperty =
            DependencyProperty.Register(nameof(Kind), typeof(TKind), typeof(PackIconControl<TKind>),
                new FrameworkPropertyMetadata(default(TKind), FrameworkPropertyMetadataOptions.AffectsRender));

        public TKind Kind
        {
            get { return (TKind)GetValue(KindProperty); }
            set { SetValue(KindProperty, value); }
        }

        protected override string KindName => Kind.ToString();
    }

    public class PackIconBoxIcons : PackIconControl<PackIconBoxIconsKind> { }
    /// <summary>
    /// Only the kinds the parts use are listed, so each kind's numeric value differs from the
    /// MahApps enum of the same name, which holds many more kinds.
    /// </summary>
    public enum PackIconBoxIconsKind { LogosBarChartJs, RegularTerminal }

    public class PackIconFeatherIcons : PackIconControl<PackIconFeatherIconsKind> { }
    public enum PackIconFeatherIconsKind { TrendingUp }

    public class PackIconFileIcons : PackIconControl<PackIconFileIconsKind> { }
    public enum PackIconFileIconsKind { LabviewVisualStudioCode }

    public class PackIconFontAwesome : PackIconControl<PackIconFontAwesomeKind> { }
    public enum PackIconFontAwesomeKind { BoltSolid, FileAltSolid, ListUlSolid, SolarPanelSolid }

    public class PackIconForkAwesome : PackIconControl<PackIconForkAwesomeKind> { }
    public enum PackIconForkAwesomeKind { LineChart }

    public class PackIconMaterial : PackIconControl<PackIconMaterialKind> { }
    public enum PackIconMaterialKind { Devices, ImageFilterCenterFocusStrong, PowerSocketUk, Timer }

    public class PackIconMaterialDesign : PackIconControl<PackIconMaterialDesignKind> { }
    public enum PackIconMaterialDesignKind { Input }

    public class PackIconModern : PackIconControl<PackIconModernKind> { }
    public enum PackIconModernKind { IndustryUsb }

    public class PackIconOcticons : PackIconControl<PackIconOcticonsKind> { }
    public enum PackIconOcticonsKind { Alert }

    public class PackIconRemixIcon : PackIconControl<PackIconRemixIconKind> { }
    public enum PackIconRemixIconKind { FileListOutlined }

    public class PackIconUnicons : PackIconControl<PackIconUniconsKind> { }
    public enum PackIconUniconsKind { Compress, Exclamation, Location }

    public class PackIconVaadinIcons : PackIconControl<PackIconVaadinIconsKind> { }
    public enum PackIconVaadinIconsKind { Power }
}
