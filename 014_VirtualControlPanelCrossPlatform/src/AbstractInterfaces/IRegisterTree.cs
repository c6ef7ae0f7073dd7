/*
 * Declares the register tree panel; Initialize receives a callback that is passed a bool about
 * showing an icon.
 */
using FenleVik.CoreHelpers.BootstrapCore;

namespace VirtualControlPanel.CrossPlatform.AbstractInterfaces {
	public interface IRegisterTree : IConstant {
		void ToggleVisibilityState ( );
		void Initialize (System.Action<bool> showIcon);
		bool IsOpened();
		void Show ( );
		void Hide ( );
	}
}
