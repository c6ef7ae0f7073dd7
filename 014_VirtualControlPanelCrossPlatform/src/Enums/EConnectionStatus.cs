/*
 * Link states: connected, reconnecting, disconnected or suspended.
 */
namespace VirtualControlPanel.CrossPlatform.Enums {
    public enum EConnectionStatus {
        Connected,
        Reconnecrting,
        Disconnected,
        Suspended
    }
}
