/*
 * Holds two strings stored as masked bytes. The static constructor unmasks the whole array once.
 * Each getter then decodes its UTF-8 slice on first use and caches the result in DecodedStrings.
 */
using System.Runtime.InteropServices;

namespace VirtualControlPanel.StringStore
{
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal class EncodedStringTable
    {
        internal static byte[] EncodedBytes;
        internal static string[] DecodedStrings;
        private static string Decode(int index, int offset, int count)
        {
            string value = System.Text.Encoding.UTF8.
                GetString(EncodedBytes, offset, count);
            DecodedStrings[index] = value;
            return value;
        }
        public static string GetPrimaryString()
        {
            return DecodedStrings[0] ?? Decode(0, 0, 7);
        }
        public static string GetSecondaryString()
        {
            // Uses bytes 7 to 12, and the first string uses bytes 0 to 6, so the two slices cover
            // all 13 bytes.
            return DecodedStrings[1] ?? Decode(1, 7, 6);
        }
        static EncodedStringTable()
        {
            DecodedStrings = new string[2];
            EncodedBytes = new byte[13] { 231, 206, 219, 218, 207, 200, 201, 234, 242, 234, 226, 158, 140 };
            for (int index = 0; index < EncodedBytes.Length; index++)
            {
                // XOR with the index and 170 restores the bytes in place. This runs in the static
                // constructor, so it always happens before any Decode call.
                EncodedBytes[index] = (byte)(EncodedBytes[index] ^ index ^ 170);
            }
        }
    }
}
