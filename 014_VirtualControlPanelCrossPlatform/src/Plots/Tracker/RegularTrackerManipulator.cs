/*
 * Tracker manipulator whose tracker snaps to the nearest series point and shows only actual data
 * points.
 */
using OxyPlot;

namespace VirtualControlPanel.CrossPlatform.Plots.Tracker
{
    public class RegularTrackerManipulator : TrackerManipulator
    {
        public RegularTrackerManipulator(IPlotView plotView) : base(plotView)
        {
            Snap = true;
            PointsOnly = true;
        }
    }
}
