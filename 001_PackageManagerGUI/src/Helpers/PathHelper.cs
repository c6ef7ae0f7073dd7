/*
 * Supplies resource locations for the interface: a WPF pack URI for the logo image, held as a
 * constant, and three document file names that the static constructor assigns once, before the
 * class is first used.
 */
namespace PackageManager.GUI.Helpers
{
    static internal class PathHelper
    {
        public const string PRIROVEXLogoFileName = "pack://application:,,,/PackageManager.GUI;component/Resources/image_icon.png";

        public static string GuideFileName;

        public static string EULAPath;

        public static string EULAs3rdPartyPath;

        /// <summary>
        /// The three names are public, non-readonly static fields, so any code can reassign them
        /// after this runs.
        /// </summary>
        static PathHelper()
        {
            GuideFileName = "Virtual Control Panel Installation and Application Guide.pdf";
            EULAPath = "PRIROVEX Lambda EULA - 06.05.2021.rtf";
            EULAs3rdPartyPath = "3rd Party EULAs.rtf";
        }
    }
}
