/*
 * Holds one chart point as settable X and Y coordinates plus an ordinal Number, which the
 * constructor accepts as an int but stores as a double.
 */
namespace VirtualControlPanel.CrossPlatform.Models.Sequencer
{
    public class ChartPoint
    {
        #region Constructors
        public ChartPoint(double X, double Y, int Number)
        {
            this.X = X;
            this.Y = Y;
            this.Number = Number;
        }

        #endregion

        #region Properties

        public double X { get; set; }

        public double Y { get; set; }

        public double Number { get; set; }

        #endregion
    }
}
