/*
 * Internal log entry kinds: message traffic, connection changes, timeouts and automatic samples.
 */
namespace VirtualControlPanel.CrossPlatform.Enums {
	internal enum EEntryType {
		Query,
		Answer,
		Set,
		Error,
		Connection,
		Disconnection,
		Reconnection,
		Timeout,
		AutomaticSample
	}
}
