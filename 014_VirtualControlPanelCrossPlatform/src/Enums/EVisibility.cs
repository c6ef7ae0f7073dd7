/*
 * Byte-sized visibility states: visible, hidden or collapsed.
 */
namespace VirtualControlPanel.CrossPlatform.Enums {
	public enum EVisibility : byte {
		Visible,
		Hidden,
		Collapsed
	}
}
