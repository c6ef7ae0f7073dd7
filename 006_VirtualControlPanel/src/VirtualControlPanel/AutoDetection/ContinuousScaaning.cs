/*
 * Signature for a parameterless callback that returns a bool result.
 */
namespace VirtualControlPanel.AutoDetection
{
	public delegate bool ContinuousScaaning();
}
