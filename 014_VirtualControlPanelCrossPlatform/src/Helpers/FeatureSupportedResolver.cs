/*
 * Decides whether a unit supports the watchdog, PSInk, boolean or Modbus-reset features by
 * comparing its GenesysPlusMasterControl firmware version with fixed minimum versions. Three
 * checks take an IDN string parsed by ProductResolver.ResolveFirmwareVersion, and the Modbus check
 * takes a firmware string parsed by ResolveAllFirmwareVersions. Each check returns false when
 * parsing yields null or a result without the master-control entry.
 */
using System;
using System.Collections.Generic;
using FenleVik.CoreHelpers.Logger;
using VirtualControlPanel.Products;

namespace VirtualControlPanel.CrossPlatform.Helpers
{
    public static class FeatureSupportedResolver
    {
        private static Version PSInkVersion;

        private static Version WatchdogVersion;

        private static Version BooleanVersion;

        private static Version ModbusVersion;

        /// <summary>
        /// Each minimum has two parts and compares numerically per part, so "2.013" becomes major
        /// 2, minor 13. That puts the Modbus minimum below the watchdog minimum of 2.105.
        /// </summary>
        static FeatureSupportedResolver()
        {
            PSInkVersion = new Version("2.110");
            WatchdogVersion = new Version("2.105");
            BooleanVersion = new Version("2.110");
            ModbusVersion = new Version("2.013");
        }

        public static bool IsWatchdogSupported(string IDN)
        {
            var versions = GetIDNFirmwareVersion(IDN);

            if(versions == null)
            {
                return false;
            }

            // ContainsKey is tested first, so a result without the master-control entry gives
            // false rather than a KeyNotFoundException from the indexer.
            return versions.ContainsKey(EVersionType.GenesysPlusMasterControl) && IsSupported(versions[EVersionType.GenesysPlusMasterControl], WatchdogVersion);
        }

        public static bool IsPSINKSupported(string IDN)
        {
            var versions = GetIDNFirmwareVersion(IDN);

            if(versions == null)
            {
                return false;
            }

            return versions.ContainsKey(EVersionType.GenesysPlusMasterControl) && IsSupported(versions[EVersionType.GenesysPlusMasterControl], PSInkVersion);
        }

        public static bool IsBoolSupported(string IDN)
        {
            var versions = GetIDNFirmwareVersion(IDN);

            if(versions == null)
            {
                return false;
            }

            return versions.ContainsKey(EVersionType.GenesysPlusMasterControl) && IsSupported(versions[EVersionType.GenesysPlusMasterControl], BooleanVersion);
        }

        /// <summary>
        /// Same test as the IDN-based checks, but the input is a firmware version string, not an
        /// IDN, so it goes through the other ProductResolver parser.
        /// </summary>
        public static bool IsModbusResetSupportedDaisyChain(string FirmwareVersion)
        {
            var versions = GetAllFirmwareVersions(FirmwareVersion);

            if (versions == null)
            {
                return false;
            }

            return versions.ContainsKey(EVersionType.GenesysPlusMasterControl) && IsSupported(versions[EVersionType.GenesysPlusMasterControl], ModbusVersion);
        }

        /// <summary>
        /// Equality counts as supported: firmware 2.110 passes the 2.110 minimum used for PSInk and
        /// boolean support, while 2.109 fails it.
        /// </summary>
        private static bool IsSupported(Version FirmwareVersion, Version version)
        {
            return FirmwareVersion >= version;
        }

        private static IDictionary<EVersionType,Version> GetIDNFirmwareVersion(string IDN)
        {
            return ProductResolver.ResolveFirmwareVersion(IDN);
        }

        private static IDictionary<EVersionType,Version> GetAllFirmwareVersions(string FirmwareVersion)
        {
            return ProductResolver.ResolveAllFirmwareVersions(FirmwareVersion);
        }
    }
}
