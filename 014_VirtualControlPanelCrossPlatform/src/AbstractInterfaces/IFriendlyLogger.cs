/*
 * Declares the logger panel: it adds entries, toggles or reports its open state, refreshes its
 * notification button and initializes itself.
 */
using VirtualControlPanel.CrossPlatform.Services.FriendlyLogger;
using VirtualControlPanel.Products.Enums;
using FenleVik.CoreHelpers.BootstrapCore;
namespace VirtualControlPanel.CrossPlatform.AbstractInterfaces {
	public interface IFriendlyLogger : IConstant {
		void AddEntry (IEntry entry);
		void ToggleVisibilityState ( );
		void UpdateNotificationButton ( );
		void Initialize ( );
		bool IsOpened ( );
	}
}
