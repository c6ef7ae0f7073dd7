/*
 * Holds a UTF-8 byte table and hands out 28 strings as slices of it. The static constructor
 * restores the table in place by XORing each byte with its own index and 0xAA. Each GetTextN
 * accessor names a fixed slot, offset and length. On its first call it decodes that slice through
 * Decode and caches the result, so later calls return the cached string. The slices lie end to
 * end: each offset is the previous offset plus its length, and the last slice (423 + 36) ends at
 * 459, the table size.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace Strings
{
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal class StringTable
    {
        /// <summary>
        /// The static constructor restores this array before any accessor can read it, because the
        /// runtime runs a static constructor before the first access to a static member. Offsets
        /// and lengths in the accessors count bytes in this array, not characters.
        /// </summary>
        internal static byte[] encodedBytes;
        /// <summary>
        /// Has one slot per accessor, and a null slot means that string has not been decoded yet.
        /// The size of 28 must stay equal to the highest index used (27) plus one.
        /// </summary>
        internal static string[] decodedCache = new string[28];
        /// <summary>
        /// Decodes length bytes starting at offset as UTF-8, stores the string in slot index and
        /// returns it. For example, GetText4 reads bytes 4, 5 and 6 into slot 4.
        /// </summary>
        private static string Decode(int index, int offset, int length)
        {
            string value = Encoding.UTF8.GetString(encodedBytes, offset, length);
            decodedCache[index] = value;
            return value;
        }
        /// <summary>
        /// Reads offset 0 with length 1. Every accessor below follows this pattern with its own
        /// slot, which is why the slot number must match the accessor.
        /// </summary>
        public static string GetText0() { return decodedCache[0] ?? Decode(0, 0, 1); }
        public static string GetText1() { return decodedCache[1] ?? Decode(1, 1, 1); }
        public static string GetText2() { return decodedCache[2] ?? Decode(2, 2, 1); }
        public static string GetText3() { return decodedCache[3] ?? Decode(3, 3, 1); }
        public static string GetText4() { return decodedCache[4] ?? Decode(4, 4, 3); }
        public static string GetText5() { return decodedCache[5] ?? Decode(5, 7, 2); }
        public static string GetText6() { return decodedCache[6] ?? Decode(6, 9, 15); }
        public static string GetText7() { return decodedCache[7] ?? Decode(7, 24, 10); }
        public static string GetText8() { return decodedCache[8] ?? Decode(8, 34, 29); }
        public static string GetText9() { return decodedCache[9] ?? Decode(9, 63, 10); }
        public static string GetText10() { return decodedCache[10] ?? Decode(10, 73, 29); }
        public static string GetText11() { return decodedCache[11] ?? Decode(11, 102, 13); }
        public static string GetText12() { return decodedCache[12] ?? Decode(12, 115, 32); }
        public static string GetText13() { return decodedCache[13] ?? Decode(13, 147, 7); }
        public static string GetText14() { return decodedCache[14] ?? Decode(14, 154, 26); }
        public static string GetText15() { return decodedCache[15] ?? Decode(15, 180, 13); }
        public static string GetText16() { return decodedCache[16] ?? Decode(16, 193, 32); }
        public static string GetText17() { return decodedCache[17] ?? Decode(17, 225, 12); }
        public static string GetText18() { return decodedCache[18] ?? Decode(18, 237, 31); }
        public static string GetText19() { return decodedCache[19] ?? Decode(19, 268, 7); }
        public static string GetText20() { return decodedCache[20] ?? Decode(20, 275, 21); }
        public static string GetText21() { return decodedCache[21] ?? Decode(21, 296, 8); }
        public static string GetText22() { return decodedCache[22] ?? Decode(22, 304, 27); }
        public static string GetText23() { return decodedCache[23] ?? Decode(23, 331, 13); }
        public static string GetText24() { return decodedCache[24] ?? Decode(24, 344, 32); }
        public static string GetText25() { return decodedCache[25] ?? Decode(25, 376, 14); }
        public static string GetText26() { return decodedCache[26] ?? Decode(26, 390, 33); }
        public static string GetText27() { return decodedCache[27] ?? Decode(27, 423, 36); }

        static StringTable()
        {
            encodedBytes = new byte[459] { 212, 171, 153, 153, 193, 201, 202, 194, 204, 240, 207, 196, 203, 240, 214, 196, 202, 203, 221, 203, 144, 219, 208, 209, 251, 221, 217, 197, 223, 214, 216, 220, 240, 238, 193, 231, 231, 251, 229, 236, 238, 234, 250, 228, 226, 167, 205, 235, 243, 239, 241, 248, 242, 246, 230, 248, 178, 254, 245, 229, 254, 248, 240, 194, 152, 130, 156, 140, 189, 155, 141, 153, 135, 170, 142, 136, 146, 142, 133, 137, 147, 129, 157, 157, 222, 168, 142, 148, 134, 150, 163, 133, 151, 131, 145, 213, 167, 174, 188, 161, 161, 171, 158, 168, 161, 172, 174, 167, 175, 160, 151, 169, 187, 173, 189, 144, 176, 182, 168, 180, 179, 191, 185, 171, 179, 179, 244, 135, 79, 72, 71, 71, 72, 70, 75, 126, 78, 66, 86, 68, 6, 74, 65, 81, 82, 84, 92, 107, 91, 83, 89, 92, 65, 86, 121, 95, 95, 67, 93, 84, 102, 98, 114, 108, 106, 47, 94, 104, 110, 102, 97, 114, 99, 39, 105, 96, 110, 115, 119, 125, 77, 107, 125, 111, 102, 82, 115, 101, 127, 97, 125, 97, 19, 34, 6, 0, 26, 6, 13, 1, 11, 25, 5, 5, 70, 52, 16, 4, 8, 15, 57, 26, 10, 22, 10, 20, 6, 10, 80, 28, 19, 3, 28, 26, 46, 24, 60, 38, 62, 14, 47, 57, 43, 53, 41, 53, 63, 14, 42, 44, 46, 50, 57, 53, 55, 37, 57, 57, 114, 0, 36, 62, 38, 22, 55, 33, 195, 221, 193, 221, 215, 143, 193, 200, 214, 203, 207, 197, 244, 194, 197, 193, 233, 255, 247, 240, 208, 214, 200, 212, 211, 223, 217, 203, 211, 211, 148, 231, 239, 234, 236, 217, 202, 192, 172, 251, 213, 241, 233, 245, 227, 212, 192, 202, 211, 245, 241, 237, 247, 254, 240, 244, 232, 246, 244, 177, 193, 229, 253, 225, 143, 187, 172, 166, 206, 130, 137, 153, 138, 140, 132, 166, 131, 147, 160, 128, 140, 146, 155, 156, 183, 145, 154, 146, 187, 157, 153, 133, 159, 150, 152, 156, 176, 174, 172, 233, 137, 170, 184, 137, 167, 181, 169, 162, 163, 142, 170, 163, 181, 251, 181, 188, 170, 183, 179, 185, 149, 182, 164, 131, 179, 182, 176, 129, 67, 70, 77, 102, 91, 91, 101, 67, 75, 87, 73, 64, 74, 78, 94, 64, 94, 27, 127, 92, 74, 109, 89, 92, 86, 103, 89, 92, 83, 120, 65, 65, 42, 102, 109, 125, 102, 96, 104, 75, 99, 106, 108, 100, 98, 39, 112, 106, 58, 114, 118, 112, 106, 118, 125, 113, 123, 105, 117, 49, 83, 99, 124, 112, 24, 40, 41, 61, 78, 2, 3, 9, 23, 15, 5 };
            // XOR is its own inverse, so applying the same mask once turns the stored bytes back
            // into UTF-8. The loop must finish before any Decode call.
            for (int index = 0; index < encodedBytes.Length; index++)
            {
                // The index goes above 255, and the (byte) cast keeps only the low 8 bits. For
                // index 3 the mask is 3 ^ 170 = 169; for index 300 it is 300 ^ 170 = 390, which
                // becomes 134.
                encodedBytes[index] = (byte)(encodedBytes[index] ^ index ^ 170); // 0xAA
            }
        }
    }
}
