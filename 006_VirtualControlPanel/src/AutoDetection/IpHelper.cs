using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Net;
using System.Collections.Generic;
using System.ComponentModel;
using VirtualControlPanel.CoreHelpers;
using System.Net.NetworkInformation;




namespace AutoDetection
{
    /// <summary>
    /// Reads the Windows ARP table through the IP Helper API.
    /// </summary>
    internal static class IpHelper
    {
        /// <summary>
        /// Win32 code returned when the supplied buffer is too small. The first size query expects
        /// it.
        /// </summary>
        private const int ERROR_INSUFFICIENT_BUFFER =122;

        [DllImport("IpHlpApi.dll")]
        [return: MarshalAs(UnmanagedType.U4)]
        static extern int GetIpNetTable(IntPtr pIpNetTable,
                                   [MarshalAs(UnmanagedType.U4)] ref int pdwSize,
                                     bool bOrder);

        /// <summary>
        /// Frees a table buffer returned by the IP helper functions.
        /// returns = 0 = succes
        /// else = see error codes
        /// </summary>
        /// <param name="addr"></param>
        /// <returns></returns>
        [DllImport("IpHlpApi.dll", SetLastError = true)]
        internal static extern int FreeMibTable(IntPtr addr);

        /// <summary>
        /// Structure containing information about an entry in the IP Address to Physical Address translation table. 
        /// </summary>

        private struct MibIpNetRow
        {
            /// <summary>
            /// index of the adapter
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public int InterfaceIndex;

            /// <summary>
            /// length of physical address
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public int PhysicalAddressLength;

            /// <summary>
            /// physical address
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public byte MacByte0;

            /// <summary>
            /// physical address
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public byte MacByte1;

            /// <summary>
            /// physical address
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public byte MacByte2;

            /// <summary>
            /// physical address
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public byte MacByte3;

            /// <summary>
            /// physical address
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public byte MacByte4;

            /// <summary>
            /// physical address
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public byte MacByte5;

            /// <summary>
            /// physical address
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public byte MacByte6;

            /// <summary>
            /// physical address (only first six bytes are valid)
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public byte MacByte7;

            /// <summary>
            /// IPv4 address
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public int IpAddress;

            /// <summary>
            /// type of the entry
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public int EntryType;

        }

        /// <summary>
        /// get all the present ips
        /// </summary>
        /// <returns></returns>
        public static IEnumerable<string> GetArpEntries()
        {
            // Returns the IPv4 addresses of ARP rows whose first three MAC bytes each format to
            // the ConverterParameters._000 value.
            List<string> TheIPs = new List<string>();
            int bytesNeeded = 0;

            // A null buffer with size 0 makes the API write the required size into bytesNeeded.
            int result = GetIpNetTable(IntPtr.Zero, ref bytesNeeded, false);  //first call to get the size

            // Any other result, including 0 for an empty table, throws before the try, so it is
            // not logged or turned into an empty list.
            if (result != ERROR_INSUFFICIENT_BUFFER)
            {
                // Throw an exception.
                throw new Win32Exception(result);
            }

            IntPtr buffer = IntPtr.Zero;

            try
            {
                // Allocate the memory, do it in a try/finally block, to ensure
                // that it is released.
                buffer = Marshal.AllocCoTaskMem(bytesNeeded);
                // Make the call again. If it did not succeed, then
                // raise an error.
                result = GetIpNetTable(buffer, ref bytesNeeded, false); // lpIpNetTable contains a pointer to a buffer to receive the buffer.

                // The size from the first call is reused. If the table grows between the calls, a
                // non-zero result is thrown and caught below.
                if (result != 0)               //from the first call bytesNeeded changes the prev value 0 to the new value that it was updated too
                {
                    // ERROR_INSUFFICIENT_BUFFER should never occur, because we allocated the
                    // exact size of bytes needed.
                    throw new Win32Exception(result);
                }
                // we are now ready to access the structure MIB_IPNETTABLE
                // Get the number of entries in the  table.
                int rows = Marshal.ReadInt32(buffer);

                // The rows start after the count. Row i is at buffer + 4 + i * 24, so row 2 is at
                // offset 52.
                IntPtr currentBuffer = new IntPtr(buffer.ToInt64() + Marshal.SizeOf(typeof(int)));

                MibIpNetRow[] tRows = new MibIpNetRow[rows];
                //well this is a bit difficult, the MIB_IPNETTABLE uses an array of size one as its last strucure element
                //as such, .NET is unaware that the object has more than 1 item, so it can't marshall it correctly.    
                //have to iterate the table and marshall each row independently based on the starting point of the array
                for (int index = 0; index < rows; index++)
                {
                    tRows[index] = (MibIpNetRow)Marshal.PtrToStructure(
                        new IntPtr(currentBuffer.ToInt64() + (index * Marshal.SizeOf(typeof(MibIpNetRow)))),
                        typeof(MibIpNetRow));


                }

                for (int index = 0; index < rows; index++)
                {
                    MibIpNetRow row = tRows[index];

                    // The address field is copied out as its raw bytes, in the same order, to
                    // build the IPAddress.
                    IPAddress ipAddress = new IPAddress(BitConverter.GetBytes(row.IpAddress));

                    //check the length of each value in the ip array info and if they are valid
                    if (!String.IsNullOrEmpty(row.MacByte0.ToString())
                        && !String.IsNullOrWhiteSpace(row.MacByte0.ToString())
                        && !String.IsNullOrEmpty(row.MacByte1.ToString())
                        && !String.IsNullOrWhiteSpace(row.MacByte1.ToString())
                        && !String.IsNullOrEmpty(row.MacByte2.ToString())
                        && !String.IsNullOrWhiteSpace(row.MacByte2.ToString())
                        && !String.IsNullOrEmpty(row.MacByte3.ToString())
                        && !String.IsNullOrWhiteSpace(row.MacByte3.ToString())
                        && !String.IsNullOrEmpty(row.MacByte4.ToString())
                        && !String.IsNullOrWhiteSpace(row.MacByte4.ToString())
                        && !String.IsNullOrEmpty(row.MacByte5.ToString())
                        && !String.IsNullOrWhiteSpace(row.MacByte5.ToString())
                        && !String.IsNullOrEmpty(row.MacByte6.ToString())
                        && !String.IsNullOrWhiteSpace(row.MacByte6.ToString())
                        && !String.IsNullOrEmpty(row.MacByte7.ToString())
                        && !String.IsNullOrWhiteSpace(row.MacByte7.ToString()))
                    {
                        // Only the first three MAC bytes are compared, each as two upper-case hex
                        // digits.
                        if (row.MacByte0.ToString(ConverterParameters.X2) == ConverterParameters._000
                            && row.MacByte1.ToString(ConverterParameters.X2) == ConverterParameters._000
                            &&
                            row.MacByte2.ToString(ConverterParameters.X2) == ConverterParameters._000
                              )
                        {
                            TheIPs.Add(ipAddress.ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // On any error the partial results are dropped and an empty list is returned.
                AppLogger.LogException(ex, VirtualControlPanel.Products.Enums.Error_Code._0x00008);
                TheIPs = new List<string>();
                //write to log not important
            }
            finally
            {
                // Release the memory.
                Marshal.FreeCoTaskMem(buffer);
            }


            return TheIPs;
        }


    }









}
