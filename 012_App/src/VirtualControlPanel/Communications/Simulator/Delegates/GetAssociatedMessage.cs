/*
 * Declares a parameterless delegate type whose invocation yields a string.
 */
namespace VirtualControlPanel.Communications.Simulator.Delegates
{
    public delegate string GetAssociatedMessage();
}
