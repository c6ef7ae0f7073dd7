// Stand-in for OxyPlot.Wpf's renderer: draws what OxyPlot asks for (lines, polygons, text,
// clipping) into a WPF DrawingContext. Used by PngExporter and PlotView.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using OxyPlot;

namespace OxyPlot.Wpf
{
    internal class DrawingRenderContext : RenderContextBase
    {
        private const string DefaultFont = "Segoe UI";
        private readonly DrawingContext dc;
        private bool clipped;

        public DrawingRenderContext(DrawingContext dc, bool rendersToScreen)
        {
            this.dc = dc;
            RendersToScreen = rendersToScreen;
        }

        /// <summary>
        /// The aliased flag is ignored in this stub (in DrawPolygon too), so lines are always drawn
        /// anti-aliased; OxyPlot's own WPF render contexts switch to aliased edges when it is set.
        /// </summary>
        public override void DrawLine(IList<ScreenPoint> points, OxyColor stroke, double thickness, double[] dashArray, LineJoin lineJoin, bool aliased)
        {
            Pen pen = CreatePen(stroke, thickness, dashArray, lineJoin);
            if (pen == null || points.Count < 2)
            {
                return;
            }
            dc.DrawGeometry(null, pen, CreateGeometry(points, false));
        }

        public override void DrawPolygon(IList<ScreenPoint> points, OxyColor fill, OxyColor stroke, double thickness, double[] dashArray, LineJoin lineJoin, bool aliased)
        {
            Brush brush = fill.ToBrush();
            Pen pen = CreatePen(stroke, thickness, dashArray, lineJoin);
            if ((brush == null && pen == null) || points.Count < 2)
            {
                return;
            }
            dc.DrawGeometry(brush, pen, CreateGeometry(points, true));
        }

        public override void DrawRectangle(OxyRect rect, OxyColor fill, OxyColor stroke, double thickness)
        {
            Brush brush = fill.ToBrush();
            Pen pen = CreatePen(stroke, thickness, null, LineJoin.Miter);
            if (brush != null || pen != null)
            {
                dc.DrawRectangle(brush, pen, new Rect(rect.Left, rect.Top, rect.Width, rect.Height));
            }
        }

        public override void DrawEllipse(OxyRect rect, OxyColor fill, OxyColor stroke, double thickness)
        {
            Brush brush = fill.ToBrush();
            Pen pen = CreatePen(stroke, thickness, null, LineJoin.Miter);
            if (brush != null || pen != null)
            {
                dc.DrawEllipse(brush, pen, new Point(rect.Center.X, rect.Center.Y), rect.Width / 2, rect.Height / 2);
            }
        }

        public override void DrawText(ScreenPoint p, string text, OxyColor fill, string fontFamily, double fontSize, double fontWeight, double rotation, HorizontalAlignment halign, VerticalAlignment valign, OxySize? maxSize)
        {
            if (string.IsNullOrEmpty(text) || fill.IsInvisible())
            {
                return;
            }
            FormattedText formatted = Format(text, fontFamily, fontSize, fontWeight, fill.ToBrush());
            if (maxSize.HasValue)
            {
                formatted.MaxTextWidth = System.Math.Max(1, maxSize.Value.Width);
                formatted.MaxTextHeight = System.Math.Max(1, maxSize.Value.Height);
            }
            double dx = halign == HorizontalAlignment.Center ? -formatted.Width / 2 : halign == HorizontalAlignment.Right ? -formatted.Width : 0;
            double dy = valign == VerticalAlignment.Middle ? -formatted.Height / 2 : valign == VerticalAlignment.Bottom ? -formatted.Height : 0;
            dc.PushTransform(new TranslateTransform(p.X, p.Y));
            if (rotation != 0)
            {
                dc.PushTransform(new RotateTransform(rotation));
            }
            dc.DrawText(formatted, new Point(dx, dy));
            if (rotation != 0)
            {
                dc.Pop();
            }
            dc.Pop();
        }

        public override OxySize MeasureText(string text, string fontFamily, double fontSize, double fontWeight)
        {
            if (string.IsNullOrEmpty(text))
            {
                return OxySize.Empty;
            }
            FormattedText formatted = Format(text, fontFamily, fontSize, fontWeight, Brushes.Black);
            return new OxySize(formatted.Width, formatted.Height);
        }

        public override bool SetClip(OxyRect clippingRectangle)
        {
            ResetClip();
            clipped = true;
            dc.PushClip(new RectangleGeometry(new Rect(clippingRectangle.Left, clippingRectangle.Top, clippingRectangle.Width, clippingRectangle.Height)));
            return true;
        }

        public override void ResetClip()
        {
            if (clipped)
            {
                clipped = false;
                dc.Pop();
            }
        }

        private static FormattedText Format(string text, string fontFamily, double fontSize, double fontWeight, Brush brush)
        {
            var typeface = new Typeface(new FontFamily(fontFamily ?? DefaultFont), FontStyles.Normal,
                FontWeight.FromOpenTypeWeight((int)System.Math.Max(1, System.Math.Min(999, fontWeight))), FontStretches.Normal);
            return new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface,
                fontSize > 0 ? fontSize : 12, brush, 1.0);
        }

        private static Pen CreatePen(OxyColor stroke, double thickness, double[] dashArray, LineJoin lineJoin)
        {
            if (stroke.IsInvisible() || thickness <= 0)
            {
                return null;
            }
            var pen = new Pen(stroke.ToBrush(), thickness)
            {
                LineJoin = lineJoin == LineJoin.Round ? PenLineJoin.Round : lineJoin == LineJoin.Bevel ? PenLineJoin.Bevel : PenLineJoin.Miter
            };
            if (dashArray != null && dashArray.Length > 0)
            {
                pen.DashStyle = new DashStyle(dashArray.Select(d => d / thickness), 0);
            }
            pen.Freeze();
            return pen;
        }

        private static Geometry CreateGeometry(IList<ScreenPoint> points, bool closed)
        {
            var geometry = new StreamGeometry();
            using (StreamGeometryContext context = geometry.Open())
            {
                context.BeginFigure(new Point(points[0].X, points[0].Y), closed, closed);
                context.PolyLineTo(points.Skip(1).Select(p => new Point(p.X, p.Y)).ToList(), true, true);
            }
            geometry.Freeze();
            return geometry;
        }
    }
}
