namespace VirtualControlPanel.Products.Products.AC
{
    /// <summary>
    /// The RMS limits of IACSeries, derived from the rated values as the DC products derive their
    /// maxima.
    /// </summary>
    public partial class GenesysPlusACProduct
    {
        public string GetMaxRMSACVoltage()
        {
            return this.ratings.GetMaxVoltage();
        }
        public string GetMaxRMSDCVoltage()
        {
            return this.ratings.GetMaxVoltage();
        }
        public string GetMaxRMSCurrent()
        {
            return this.ratings.GetMaxCurrent();
        }
        public string GetMaxRMSDCOVP()
        {
            return this.ratings.GetMaxOvp();
        }
        public string GetMaxRMSOVP()
        {
            return this.ratings.GetMaxOvp();
        }
    }
}
