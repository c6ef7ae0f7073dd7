/*
 * Script instruction kinds: command, query, delay, repeat and label.
 */
namespace VirtualControlPanel.CrossPlatform.Enums {
	public enum EInstruction {
		Command,
		Query,
		Delay,
		Repeat,
		Label
	}
}
