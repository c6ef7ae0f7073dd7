// Stand-in for FenleVik.CoreHelpers (the maker's helper library): reads a whole text file.
using System;
using System.IO;

namespace FenleVik.CoreHelpers.Files
{
    public class TxtReader : IDisposable
    {
        private StreamReader reader;

        public TxtReader(string path)
        {
            reader = new StreamReader(path);
        }

        public string ReadAllFile()
        {
            if (reader == null)
            {
                throw new ObjectDisposedException(nameof(TxtReader));
            }
            return reader.ReadToEnd();
        }

        public void Dispose()
        {
            reader?.Dispose();
            reader = null;
        }
    }
}
