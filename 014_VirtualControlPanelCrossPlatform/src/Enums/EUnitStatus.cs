/*
 * Connection states of a single unit, including ConnectionFailed, and None when a unit has no
 * status.
 */
namespace VirtualControlPanel.CrossPlatform.Enums {
    public enum EUnitStatus {
        Connected,
        Connecting,
        Disconnecting,
        Disconnected,
        Reconnecting,
        Suspend,
        ConnectionFailed,
        None
    }
}
