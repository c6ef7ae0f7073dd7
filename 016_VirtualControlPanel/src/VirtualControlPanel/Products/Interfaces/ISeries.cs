/*
 * Contract shared by every product series: allowed baud rates per interface as integers, a series
 * name, a settable model and the series enum value.
 */
using System.Collections.Generic;
using VirtualControlPanel.Products.Enums;

namespace VirtualControlPanel.Products.Interfaces
{
    public interface ISeries
    {        
        IEnumerable<int> GetLANBaudRates();
        IEnumerable<int> GetUSBBaudRates();
        IEnumerable<int> GetRSBaudRates();
        string GetSeriesName();
        void SetModel(string Model);
        string GetModel();
        ESeries GetSeries();
    }
    

}
