/*
 * Declares a keyword navigation panel that is shown for a series, language and interface, and
 * hidden again.
 */
using VirtualControlPanel.Products.Enums;
using FenleVik.CoreHelpers.BootstrapCore;

namespace VirtualControlPanel.CrossPlatform.AbstractInterfaces {
	public interface IKeywordNavigation : IConstant {
		void Show ( ESeries series, ELanguage language, EInterface eInterface );
		void Hide ( );
	}
}
