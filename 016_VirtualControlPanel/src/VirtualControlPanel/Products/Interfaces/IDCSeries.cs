/*
 * Extends ISeries with maximum and rated voltage, current and power, plus a maximum OVP, for DC
 * products, each as a string.
 */
namespace VirtualControlPanel.Products.Interfaces
{
    public interface IDCSeries : ISeries
    {
        string GetMaxOVP();
        string GetMaxVoltage();
        string GetMaxCurrent();
        string GetMaxPower();
        string GetRatedVoltage();
        string GetRatedCurrent();
        string GetRatedPower();
    }
}
