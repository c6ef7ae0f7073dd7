/*
 * Kinds of background operation, such as connect, reconnect, refresh or language change;
 * ProgressBarEventArgs carries one of these values.
 */
namespace VirtualControlPanel.CrossPlatform.Enums {
	public enum EBackgroundStatus {
		Connect,
		UpdateMultiModel,
		ExitingTerminal,
		ClearTable,
		AddingDevice,
		Disconnect,
		InitializeMM,
		Reconnect,
		Switch,
		ChangeLanguage,
		AbortReconnect,
		Refresh,
		Test,
		None
	}
}
