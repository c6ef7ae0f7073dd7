/*
 * Contract for device-property objects: interface, series and language, as properties and as
 * matching Get methods; only Language is settable.
 */
using VirtualControlPanel.Products.Enums;

namespace VirtualControlPanel.Products.Interfaces
{
    public interface IDeviceProp
    {
        EInterface Interface { get; }
        ESeries SeriesType { get; }
        ELanguage Language { get; set; }

        EInterface GetInterface();
        ESeries GetSeriesType();
        ELanguage GetLanguage();
    }
}
