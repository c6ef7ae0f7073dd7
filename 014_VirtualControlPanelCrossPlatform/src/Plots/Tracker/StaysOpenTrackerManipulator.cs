/*
 * Tracker manipulator that snaps to data points and keeps the tracker shown after the mouse
 * gesture ends, until HideTracker is called.
 */
using OxyPlot;

namespace VirtualControlPanel.CrossPlatform.Plots.Tracker
{
    public class StaysOpenTrackerManipulator : TrackerManipulator
    {
        public StaysOpenTrackerManipulator(IPlotView plotView) : base(plotView)
        {
            Snap = true;
            PointsOnly = true;
        }

        public override void Completed(OxyMouseEventArgs e)
        {
        }

        public void HideTracker()
        {
            PlotView.HideTracker();
        }
    }
}
