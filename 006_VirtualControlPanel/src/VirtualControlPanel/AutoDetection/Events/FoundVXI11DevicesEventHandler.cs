/*
 * Handler signature receiving the sender and a FoundVXI11DevicesEvent argument.
 */
namespace VirtualControlPanel.AutoDetection.Events
{
	public delegate void FoundVXI11DevicesEventHandler(object sender, FoundVXI11DevicesEvent e);
}
