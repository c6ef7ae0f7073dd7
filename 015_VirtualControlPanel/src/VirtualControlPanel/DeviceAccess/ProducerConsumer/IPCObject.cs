/*
 * Anything exposing an int priority; PriorityProvider wraps the same shape.
 */
namespace VirtualControlPanel.DeviceAccess.ProducerConsumer
{
    public interface IPCObject
    {
        int GetPriority();
    }
}
