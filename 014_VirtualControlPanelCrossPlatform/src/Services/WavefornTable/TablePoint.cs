namespace VirtualControlPanel.CrossPlatform.Services.WavefornTable
{
    /// <summary>
    /// This class represents a two axis' point
    /// </summary>
    public  class TablePoint
    {
        /// <summary>
        /// X holds the time and Y the parameter value; the constructor takes them in that order.
        /// </summary>
        public TablePoint(double x, double y)
        {
            Y = y;
            X = x;
        }
     
        public double Y { get; set; }
        public double X { get; set; }
    }
}
