using System.IO;
namespace VirtualControlPanel.GUI.Helpers
{
    internal class PathHelper
    {

        /// <summary>
        /// Path of the User guide file
        /// </summary>
        public static string UserGuide { get => Path.Combine(new string[] { "Resources", "Virtual Control Panel Installation and Application Guide.pdf" }); }

        /// <summary>
        /// Folder name in the user direectory
        /// </summary>
        public static string VCPFolderName { get => "VirtualControlPanel"; }
    }
}
