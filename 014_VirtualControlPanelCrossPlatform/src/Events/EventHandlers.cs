/*
 * Declares the delegate types for the panel's classic .NET events; each one takes the sender and
 * one of the EventArgs classes in this namespace. Every one returns void except
 * TabStateEventHandler, which returns a Task so that its handlers can do asynchronous work.
 */
using System.Threading.Tasks;

namespace VirtualControlPanel.CrossPlatform.Events {
	public delegate void AccentChangedEventHandler ( object sender, AccentChangedEvent e );
	public delegate void AddTableDeviceEventHandler ( object sender, AddTableDeviceEvent e );
	public delegate void AutomaticSamplerChangedEventHandler ( object sender, AutomaticSamplerChangedEventArgs e );
	public delegate void ChangeTabEventHandler ( object sender, ChangeTabEvent e );
	public delegate void EditWaveformEventHandler ( object sender, EditWaveformEvent e );
	public delegate void MultiModelDevicesEventHandler ( object sender, MultiModelDevicesEvent e );
	public delegate void OverlayBackgroundEventHandler ( object sender, OverlayBackgroundEvent e );
	public delegate void RemoveWaveformEventHandler ( object sender, RemoveWaveformEvent e );
	public delegate void ScriptValueEditEventHandler ( object sender, ScriptValueEditEvent e );
	/// <summary>
	/// Because this delegate returns a Task, invoking a multicast instance directly gives back only
	/// the last handler's Task; awaiting every handler needs GetInvocationList.
	/// </summary>
	public delegate Task TabStateEventHandler ( object sender, TabStateEvent e );
	public delegate void ThemeChangedEventHandler ( object sender, ThemeChangedEvent e );
	public delegate void UnitStatusEventHandler ( object sender, UnitStatusEventArgs e );
	public delegate void WaveformIterationEventHandler ( object sender, WaveformIterationEvent e );
	public delegate void WaveformStartedEventHandler ( object sender, WaveformStartedEvent e );
	public delegate void WaveformStoppedEventHandler ( object sender, WaveformStoppedEvent e );
}
