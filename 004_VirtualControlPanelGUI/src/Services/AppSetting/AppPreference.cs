/*
 * Connects the live theme state to the stored preferences. Saving reads the current theme and
 * accent names from ThemesResolver and writes them through the preference store taken from the
 * container, while the getters return either live RGB bytes or the stored names. The store is
 * resolved when the class is first used, so the container must be set up before then.
 */
using FenleVik.CoreHelpers.BootstrapCore;
using VirtualControlPanel.CrossPlatform.AbstractInterfaces;
using VirtualControlPanel.GUI.Themes;

namespace VirtualControlPanel.GUI.Services.AppSetting
{
    internal static class AppPreference
    {
        private static IAppPreferenceXml AppSetting = ContainerManager.Resolve<IAppPreferenceXml>();

        public static void SaveThemeAndAccentSetting()
        {
            string theme = ThemesResolver.GetCurrentThemeName();
            string accent = ThemesResolver.GetCurrentAccentName();
            // Each setter saves the file on its own, so the accent is written first and the theme
            // second.
            AppSetting.SetAccentColor(accent);
            AppSetting.SetThemeColor(theme);
        }

        public static byte[] GetCurrentThemeColor()
        {
            return ThemesResolver.GetCurrentThemeColor();
        }

        public static byte[] GetCurrentAccentColor()
        {
            return ThemesResolver.GetCurrentAccentColor();
        }

        public static string GetAccentPreference()
        {
            return AppSetting.GetAccentColor();
        }

        public static string GetThemePreference()
        {
            return AppSetting.GetThemeColor();
        }
    }
}
