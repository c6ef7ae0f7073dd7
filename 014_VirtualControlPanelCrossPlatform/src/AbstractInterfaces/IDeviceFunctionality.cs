/*
 * Declares the device-functionality view: it sets and reads the shown tab (the read may return
 * null), and shows either an offline layout or the features for a given language, series and
 * interface.
 */
using VirtualControlPanel.CrossPlatform.Enums;
using VirtualControlPanel.CrossPlatform.Services.DeviceFunctionality;
using VirtualControlPanel.Products.Enums;
using FenleVik.CoreHelpers.BootstrapCore;

namespace VirtualControlPanel.CrossPlatform.AbstractInterfaces {
	public interface IDeviceFunctionality : IConstant {
		void SetDisplayTab ( EView view );

		EView? GetDisplayTab ( );

		void ShowOfflineMode ( TabsOptions options );

		void ShowDeviceFunctionality ( ELanguage eLanguage, ESeries eDCSeries, EInterface eInterface );
	}
}
