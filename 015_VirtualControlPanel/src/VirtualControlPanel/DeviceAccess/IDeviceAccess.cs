/*
 * Extends IBaseDeviceAccess with a session. StartSession runs asynchronously, with or without
 * IDeviceProp, and yields a bool, and StopSession ends the session. HandleRequest turns an
 * ISendMessage into an IReceivedMessage, and the ReadyToUse and FatalError events report the
 * session's state.
 */
using System.Threading.Tasks;
using VirtualControlPanel.DeviceAccess.Events;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.Products.Enums;
using VirtualControlPanel.Products.Interfaces;

namespace VirtualControlPanel.DeviceAccess
{
    public interface IDeviceAccess : IBaseDeviceAccess
    {
        ISeries Product { get; }
        IProgramming Programming { get; }
        EInterface Interface { get; }
        uint Address { get; }

        Task<bool> StartSession(uint Address);
        Task<bool> StartSession(IDeviceProp deviceProperties, uint address);

        string ErrorMessage { get; }

        IReceivedMessage HandleRequest(ISendMessage message);

        void StopSession();

        event CommunicationReadyEventHandler ReadyToUse;
        event FatalErrorEventHandler FatalError;

    }


}
