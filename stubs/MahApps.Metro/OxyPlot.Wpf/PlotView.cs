// Stand-in for OxyPlot.Wpf.PlotView: a WPF control that shows a PlotModel (drawn through the
// stand-in's render context), hands mouse input to its controller, and shows the tracker and
// zoom rectangle that the controller's manipulators ask for.
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using OxyPlot;

namespace OxyPlot.Wpf
{
    /// <summary>
    /// Keyboard input is not passed to the controller in this stub, unlike OxyPlot's PlotView,
    /// which hands key presses to its controller's HandleKeyDown.
    /// </summary>
    public class PlotView : Control, IPlotView
    {
        public static readonly DependencyProperty ModelProperty =
            DependencyProperty.Register(nameof(Model), typeof(PlotModel), typeof(PlotView), new PropertyMetadata(null, OnModelChanged));

        public static readonly DependencyProperty ControllerProperty =
            DependencyProperty.Register(nameof(Controller), typeof(IPlotController), typeof(PlotView), new PropertyMetadata(null));

        private IPlotController defaultController;
        private TrackerHitResult tracker;
        private OxyRect? zoomRectangle;
        private bool updateData = true;

        public PlotView()
        {
            Focusable = true;
            Background = Brushes.Transparent;
            SizeChanged += (s, e) => InvalidateVisual();
        }

        public PlotModel Model
        {
            get { return (PlotModel)GetValue(ModelProperty); }
            set { SetValue(ModelProperty, value); }
        }

        public IPlotController Controller
        {
            get { return (IPlotController)GetValue(ControllerProperty); }
            set { SetValue(ControllerProperty, value); }
        }

        public PlotModel ActualModel => Model;

        Model IView.ActualModel => Model;

        public IController ActualController => Controller ?? (defaultController ?? (defaultController = new PlotController()));

        public OxyRect ClientArea => new OxyRect(0, 0, ActualWidth, ActualHeight);

        public void InvalidatePlot(bool updateData = true)
        {
            if (updateData)
            {
                this.updateData = true;
            }
            Redraw();
        }

        public void ShowTracker(TrackerHitResult trackerHitResult)
        {
            tracker = trackerHitResult;
            Redraw();
        }

        public void HideTracker()
        {
            tracker = null;
            Redraw();
        }

        public void ShowZoomRectangle(OxyRect rectangle)
        {
            zoomRectangle = rectangle;
            Redraw();
        }

        public void HideZoomRectangle()
        {
            zoomRectangle = null;
            Redraw();
        }

        public void SetClipboardText(string text)
        {
            Clipboard.SetText(text);
        }

        public void SetCursorType(CursorType cursorType)
        {
            switch (cursorType)
            {
                case CursorType.Pan:
                    Cursor = Cursors.Hand;
                    break;
                case CursorType.ZoomRectangle:
                    Cursor = Cursors.SizeNWSE;
                    break;
                case CursorType.ZoomHorizontal:
                    Cursor = Cursors.SizeWE;
                    break;
                case CursorType.ZoomVertical:
                    Cursor = Cursors.SizeNS;
                    break;
                default:
                    Cursor = Cursors.Arrow;
                    break;
            }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            var bounds = new Rect(0, 0, ActualWidth, ActualHeight);
            drawingContext.DrawRectangle(Background, null, bounds);
            PlotModel model = Model;
            if (model != null && ActualWidth > 0 && ActualHeight > 0)
            {
                lock (model.SyncRoot)
                {
                    ((IPlotModel)model).Update(updateData);
                    updateData = false;
                    ((IPlotModel)model).Render(new DrawingRenderContext(drawingContext, true), ActualWidth, ActualHeight);
                }
            }
            if (zoomRectangle.HasValue)
            {
                OxyRect r = zoomRectangle.Value;
                drawingContext.DrawRectangle(new SolidColorBrush(Color.FromArgb(0x40, 0xFF, 0xFF, 0x00)), new Pen(Brushes.Black, 1),
                    new Rect(r.Left, r.Top, r.Width, r.Height));
            }
            if (tracker != null)
            {
                var text = new FormattedText(tracker.ToString(), CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                    new Typeface(FontFamily, FontStyle, FontWeight, FontStretch), 12, Brushes.Black, 1.0);
                var origin = new Point(tracker.Position.X + 8, tracker.Position.Y + 8);
                drawingContext.DrawRectangle(Brushes.LightYellow, new Pen(Brushes.Black, 1),
                    new Rect(origin.X - 4, origin.Y - 2, text.Width + 8, text.Height + 4));
                drawingContext.DrawText(text, origin);
            }
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            CaptureMouse();
            var args = new OxyMouseDownEventArgs
            {
                ChangedButton = ToButton(e.ChangedButton),
                ClickCount = e.ClickCount,
                Position = Position(e),
                ModifierKeys = Modifiers()
            };
            ActualController.HandleMouseDown(this, args);
            e.Handled = args.Handled;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            var args = new OxyMouseEventArgs { Position = Position(e), ModifierKeys = Modifiers() };
            ActualController.HandleMouseMove(this, args);
            e.Handled = args.Handled;
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);
            var args = new OxyMouseEventArgs { Position = Position(e), ModifierKeys = Modifiers() };
            ActualController.HandleMouseUp(this, args);
            ReleaseMouseCapture();
            e.Handled = args.Handled;
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            base.OnMouseWheel(e);
            var args = new OxyMouseWheelEventArgs { Delta = e.Delta, Position = Position(e), ModifierKeys = Modifiers() };
            ActualController.HandleMouseWheel(this, args);
            e.Handled = args.Handled;
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            ActualController.HandleMouseEnter(this, new OxyMouseEventArgs { Position = Position(e), ModifierKeys = Modifiers() });
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            ActualController.HandleMouseLeave(this, new OxyMouseEventArgs { Position = Position(e), ModifierKeys = Modifiers() });
        }

        private static void OnModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var view = (PlotView)d;
            ((IPlotModel)e.OldValue)?.AttachPlotView(null);
            ((IPlotModel)e.NewValue)?.AttachPlotView(view);
            view.InvalidatePlot(true);
        }

        /// <summary>Redraws on the UI thread; the model may be invalidated from any thread.</summary>
        private void Redraw()
        {
            if (Dispatcher.CheckAccess())
            {
                InvalidateVisual();
            }
            else
            {
                Dispatcher.BeginInvoke(new System.Action(InvalidateVisual));
            }
        }

        private ScreenPoint Position(MouseEventArgs e)
        {
            Point p = e.GetPosition(this);
            return new ScreenPoint(p.X, p.Y);
        }

        private static OxyModifierKeys Modifiers()
        {
            var keys = OxyModifierKeys.None;
            if ((Keyboard.Modifiers & ModifierKeys.Shift) != 0)
            {
                keys |= OxyModifierKeys.Shift;
            }
            if ((Keyboard.Modifiers & ModifierKeys.Control) != 0)
            {
                keys |= OxyModifierKeys.Control;
            }
            if ((Keyboard.Modifiers & ModifierKeys.Alt) != 0)
            {
                keys |= OxyModifierKeys.Alt;
            }
            return keys;
        }

        private static OxyMouseButton ToButton(MouseButton button)
        {
            switch (button)
            {
                case MouseButton.Left:
                    return OxyMouseButton.Left;
                case MouseButton.Middle:
                    return OxyMouseButton.Middle;
                case MouseButton.Right:
                    return OxyMouseButton.Right;
                case MouseButton.XButton1:
                    return OxyMouseButton.XButton1;
                default:
                    return OxyMouseButton.XButton2;
            }
        }
    }
}
