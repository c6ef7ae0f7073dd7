/*
 * Callback that receives an ISeries in a parameter named IsReady.
 */
using VirtualControlPanel.Products.Interfaces;

namespace VirtualControlPanel.DeviceAccess
{
    public delegate void DeviceReadyCallback(ISeries IsReady);
}
