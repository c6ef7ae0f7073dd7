// Stand-in for OxyPlot.Wpf.PngExporter: renders a plot model to a bitmap of the given size.
using System.Windows.Media;
using System.Windows.Media.Imaging;
using OxyPlot;

namespace OxyPlot.Wpf
{
    public class PngExporter
    {
        public int Width { get; set; } = 600;

        public int Height { get; set; } = 400;

        public OxyColor Background { get; set; } = OxyColors.White;

        public BitmapSource ExportToBitmap(IPlotModel model)
        {
            var visual = new DrawingVisual();
            using (DrawingContext dc = visual.RenderOpen())
            {
                Brush background = Background.ToBrush();
                if (background != null)
                {
                    dc.DrawRectangle(background, null, new System.Windows.Rect(0, 0, Width, Height));
                }
                model.Update(true);
                model.Render(new DrawingRenderContext(dc, false), Width, Height);
            }
            // The resolution is fixed at 96 dpi here; OxyPlot's PngExporter takes it from its
            // Resolution property.
            var bitmap = new RenderTargetBitmap(Width, Height, 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(visual);
            bitmap.Freeze();
            return bitmap;
        }
    }
}
