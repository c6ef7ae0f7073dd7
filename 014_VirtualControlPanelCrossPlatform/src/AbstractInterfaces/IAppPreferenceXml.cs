/*
 * Declares the stored app preferences: theme and accent color names, a flyout-color flag that is
 * set as a bool but read back as a string, an authentication key, logger settings, and an event
 * raised when the automatic sampler changes.
 */
using VirtualControlPanel.CrossPlatform.Events;
using VirtualControlPanel.CrossPlatform.Services.FriendlyLogger;
using FenleVik.CoreHelpers.BootstrapCore;

namespace VirtualControlPanel.CrossPlatform.AbstractInterfaces {
	public interface IAppPreferenceXml : IConstant {
		string GetThemeColor ( );
		void SetThemeColor (string ColorName);

		string GetAccentColor ( );
		void SetAccentColor (string ColorName);

		string DarkTheme { get; }
		string LightTheme { get; }

		string GetAllowFlyoutColor ( );
		void SetAllowFlyoutColor (bool State);

		void SetAuthenticationKey (string AuthenticationKey);
		string GetAuthenticationKey ( );

		void SetLoggerDefaults (FriendlyLoggerSettings defaults);
		FriendlyLoggerSettings GetLoggerSettings ( );

		event AutomaticSamplerChangedEventHandler AutomaticSamplerChangedEvent;
	}
}
