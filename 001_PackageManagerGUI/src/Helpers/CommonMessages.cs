/*
 * Holds the fixed text for the quit confirmation prompt and its two answer buttons, exposed as
 * read-only properties.
 */
namespace PackageManager.GUI.Helpers
{
    internal static class CommonMessages
    {
        public static string QuitInstallerMessage => "Quit Package Manager?";

        public static string QuitInstallerMakeDecisionMessage => "Are you sure you want to quit the Package Manager?";

        public static string YesTitle => "Yes";
        public static string NoTitle => "No";
    }
}
