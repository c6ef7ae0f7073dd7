/*
 * Handler signature receiving the sender and a FoundModbusDevicesEvent argument.
 */
namespace VirtualControlPanel.AutoDetection.Events
{
	public delegate void FoundModbusDevicesEventHandler(object sender, FoundModbusDevicesEvent e);
}
