/*
 * Extends ISeries with RMS voltage, current and OVP limits for AC products, each returned as a
 * string.
 */
namespace VirtualControlPanel.Products.Interfaces
{
    public interface IACSeries : ISeries
    {
        string GetMaxRMSACVoltage();
        string GetMaxRMSDCVoltage();
        string GetMaxRMSCurrent();
        string GetMaxRMSDCOVP();
        string GetMaxRMSOVP();
    }
}
