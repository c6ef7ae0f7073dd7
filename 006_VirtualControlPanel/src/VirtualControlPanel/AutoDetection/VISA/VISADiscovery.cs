/*
 * Finds GPIB instruments by asking VISAProtocol for every GPIB resource and keeping those that
 * answer an identification exchange. For each resource, CheckEquipment opens a connection, writes
 * an address-based command and then the query, reads the reply, and always closes the connection.
 * A failure on one device drops only that device; a failure in the listing is logged and yields an
 * empty list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using AutoDetection;
using StringTable;
using VirtualControlPanel.Communications.IEEE;

namespace VirtualControlPanel.AutoDetection.VISA
{
    public static class VISADiscovery
    {
        private static readonly string IDN1;
        private static readonly string IDN2;

        static VISADiscovery()
        {
            IDN1 = EncodedStrings.CachedString0();
            IDN2 = EncodedStrings.CachedString1();
        }

        public static IEnumerable<string> GetAvailableGPIBDevices()
        {
            try
            {
                List<string> Devices = new List<string>();

                var GPIBList = VISAProtocol.GetAvailableGPIBDevices();
                foreach (var GPIB in GPIBList)
                {
                    // CheckEquipment returns null on a mismatch or an error, which drops the
                    // device.
                    if (CheckEquipment(GPIB) != null)
                    {
                        Devices.Add(GPIB);
                    }
                }

                return Devices;
            }
            catch (Exception ex)
            {
                AppLogger.LogException(ex, EncodedStrings.CachedString2());
                return new List<string>();
            }
        }

        private static string CheckEquipment(string GPIBAddress)
        {
            VISAProtocol Protocol = new VISAProtocol();

            try
            {
                Protocol.Open(GPIBAddress);

                // Takes the third colon-separated field: GPIB0::5::INSTR splits into GPIB0, empty,
                // 5, so this is 5. A resource with fewer fields throws here, and the device is
                // skipped.
                string AddressNumber = GPIBAddress.Split(':')[2];

                Protocol.Write(Encoding.ASCII.GetBytes(EncodedStrings.CachedString3() + AddressNumber + EncodedStrings.CachedString4()));

                string IDN = IDN2;

                Thread.Sleep(20);

                Protocol.Write(Encoding.ASCII.GetBytes(IDN + EncodedStrings.CachedString4()));
                string Response = Protocol.ReadString();

                if (Response != null && Response.ToLower().Contains(IDN1))
                {
                    return Response;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                Protocol.Close();
            }

            return null;
        }
    }
}
