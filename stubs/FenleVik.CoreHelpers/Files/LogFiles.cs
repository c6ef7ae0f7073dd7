// Stand-in for FenleVik.CoreHelpers (the maker's helper library): writes text to a log file.
using System.IO;
using System.Text;

namespace FenleVik.CoreHelpers.Files
{
    public class LogFiles
    {
        private readonly string path;

        public LogFiles(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// Writes the text with the given mode (Append adds to the end, Create replaces the file).
        /// </summary>
        public void WriteTXTLogFile(string content, FileMode mode)
        {
            using (var stream = new FileStream(path, mode, FileAccess.Write))
            using (var writer = new StreamWriter(stream, Encoding.UTF8))
            {
                writer.Write(content);
            }
        }
    }
}
