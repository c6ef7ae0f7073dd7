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
            return this.instance.GetMaxVoltage();
        }
        public string GetMaxRMSDCVoltage()
        {
            return this.instance.GetMaxVoltage();
        }
        public string GetMaxRMSCurrent()
        {
            return this.instance.GetMaxCurrent();
        }
        public string GetMaxRMSDCOVP()
        {
            return this.instance.GetMaxOvp();
        }
        public string GetMaxRMSOVP()
        {
            return this.instance.GetMaxOvp();
        }
    }
}
