/*
 * Holds a fixed table of short UTF-8 strings in one byte array. The static constructor rewrites
 * that array in place, XOR-ing each byte with its own index and with 170, before any getter can
 * read it. Each numbered getter names a fixed slice of the array by offset and length, and returns
 * the cached string for its slot, decoding the slice only on first use. The slices run back to
 * back with no gaps, from offset 0 to the array's last byte at index 126. Moving or resizing one
 * entry therefore means updating the offsets of every later getter.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace Resources
{
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal class StringTable
    {
        /// <summary>
        /// Raw byte table; after the static constructor runs it holds the UTF-8 bytes that Decode
        /// slices.
        /// </summary>
        internal static byte[] encodedBytes;
        /// <summary>
        /// One slot per getter; a null slot means that string has not been decoded yet.
        /// </summary>
        internal static string[] cachedStrings;

        /// <summary>
        /// Decodes one slice, stores it in its slot so later calls skip decoding, and returns it;
        /// index must match the calling getter's slot.
        /// </summary>
        private static string Decode(int index, int offset, int length)
        {
            // Length counts bytes, not characters, so a multi-byte character uses several of them;
            // a slice past the array end throws.
            string text = Encoding.UTF8.GetString(encodedBytes, offset, length);
            cachedStrings[index] = text;
            return text;
        }

        /// <summary>
        /// The null-coalescing check returns the cached string when present and decodes only when
        /// the slot is still null.
        /// </summary>
        public static string GetString0() => cachedStrings[0] ?? Decode(0, 0, 7);
        /// <summary>
        /// Worked case: on the first call slot 1 is null, so bytes 7 to 9 are decoded, stored in
        /// slot 1 and returned; later calls return the stored string.
        /// </summary>
        public static string GetString1() => cachedStrings[1] ?? Decode(1, 7, 3);
        public static string GetString2() => cachedStrings[2] ?? Decode(2, 10, 3);
        public static string GetString3() => cachedStrings[3] ?? Decode(3, 13, 4);
        public static string GetString4() => cachedStrings[4] ?? Decode(4, 17, 8);
        public static string GetString5() => cachedStrings[5] ?? Decode(5, 25, 6);
        public static string GetString6() => cachedStrings[6] ?? Decode(6, 31, 3);
        public static string GetString7() => cachedStrings[7] ?? Decode(7, 34, 6);
        public static string GetString8() => cachedStrings[8] ?? Decode(8, 40, 3);
        public static string GetString9() => cachedStrings[9] ?? Decode(9, 43, 4);
        public static string GetString10() => cachedStrings[10] ?? Decode(10, 47, 4);
        public static string GetString11() => cachedStrings[11] ?? Decode(11, 51, 5);
        public static string GetString12() => cachedStrings[12] ?? Decode(12, 56, 1);
        public static string GetString13() => cachedStrings[13] ?? Decode(13, 57, 2);
        public static string GetString14() => cachedStrings[14] ?? Decode(14, 59, 2);
        public static string GetString15() => cachedStrings[15] ?? Decode(15, 61, 3);
        public static string GetString16() => cachedStrings[16] ?? Decode(16, 64, 2);
        public static string GetString17() => cachedStrings[17] ?? Decode(17, 66, 3);
        public static string GetString18() => cachedStrings[18] ?? Decode(18, 69, 3);
        public static string GetString19() => cachedStrings[19] ?? Decode(19, 72, 4);
        public static string GetString20() => cachedStrings[20] ?? Decode(20, 76, 3);
        public static string GetString21() => cachedStrings[21] ?? Decode(21, 79, 4);
        public static string GetString22() => cachedStrings[22] ?? Decode(22, 83, 5);
        public static string GetString23() => cachedStrings[23] ?? Decode(23, 88, 5);
        public static string GetString24() => cachedStrings[24] ?? Decode(24, 93, 6);
        public static string GetString25() => cachedStrings[25] ?? Decode(25, 99, 8);
        public static string GetString26() => cachedStrings[26] ?? Decode(26, 107, 3);
        public static string GetString27() => cachedStrings[27] ?? Decode(27, 110, 4);
        public static string GetString28() => cachedStrings[28] ?? Decode(28, 114, 7);
        public static string GetString29() => cachedStrings[29] ?? Decode(29, 121, 1);
        public static string GetString30() => cachedStrings[30] ?? Decode(30, 122, 2);
        public static string GetString31() => cachedStrings[31] ?? Decode(31, 124, 1);
        /// <summary>
        /// Last entry: offset 125 plus length 2 ends exactly at the array's 127-byte length.
        /// </summary>
        public static string GetString32() => cachedStrings[32] ?? Decode(32, 125, 2);

        /// <summary>
        /// Runs before the first use of any static member, so every getter sees the already
        /// transformed bytes.
        /// </summary>
        static StringTable()
        {
            // Thirty-three slots, matching getters 0 through 32.
            cachedStrings = new string[33];
            encodedBytes = new byte[]
            {
                154, 133, 152, 135, 158, 129, 156, 255, 231, 245, 204, 192, 200, 206, 193, 192,
                223, 222, 204, 209, 219, 205, 223, 220, 198, 222, 223, 213, 212, 194, 199, 193,
                238, 224, 228, 232, 227, 237, 232, 236, 197, 208, 208, 198, 196, 212, 212, 194,
                201, 203, 203, 222, 220, 204, 204, 206, 213, 212, 210, 214, 197, 208, 214, 198,
                173, 163, 175, 161, 172, 168, 164, 190, 165, 171, 162, 178, 161, 180, 183, 162,
                169, 171, 180, 190, 173, 175, 176, 174, 181, 177, 163, 161, 186, 176, 182, 166,
                154, 135, 155, 142, 139, 129, 137, 158, 155, 144, 235, 134, 131, 137, 131, 128,
                148, 147, 159, 156, 144, 154, 143, 132, 129, 137, 138, 250, 151, 150, 255,
            };
            // Runs once, in place; a second pass would undo the transform, because XOR with the
            // same values is its own inverse.
            for (int position = 0; position < encodedBytes.Length; position++)
            {
                // The cast keeps the low 8 bits; with positions up to 126, position XOR 170
                // already fits in a byte.
                encodedBytes[position] = (byte)(encodedBytes[position] ^ position ^ 170);
            }
        }
    }
}
