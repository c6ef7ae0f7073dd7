/*
 * Outcome of one script instruction: succeeded, failed, or still executing.
 */
namespace VirtualControlPanel.CrossPlatform.Enums {
	public enum EInstructionResult {
		Succeeded,
		Failed,
		Executing
	}
}
