/*
 * Probes addresses over LAN, RS, USB, GPIB and Modbus links for DeviceDetectorBase and returns one
 * tuple per recognised device. For each address, a discovery method checks for cancellation,
 * reports the address, calls DetectLanguage, then QueryIdn (a register read for Modbus) and
 * CreateDeviceTuple, and adds ProgressStep to ProgressPercent. The RS, USB and GPIB paths open the
 * link first, read an identity string before the address loop, send it back as a command
 * afterwards when it is non-empty, and call CloseAccess. Probe delays and timeouts are fixed once
 * by ConfigureTimeouts in the constructor.
 */
namespace AutoDetection
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using StringTable;
    using VirtualControlPanel.AutoDetection;
    using VirtualControlPanel.Products.Enums;
    using VirtualControlPanel.Products.Interfaces;

    /// <summary>
    /// The last argument given to CreateDeviceTuple is the current baud rate on RS and 0 on every
    /// other link, and only the RS and USB paths filter replies through IsValidIdn.
    /// </summary>
    internal class DeviceScanner : DeviceDetectorBase
    {
        /// <summary>
        /// ConfigureTimeouts draws every read timeout, reply timeout and delay from these five
        /// values, so one constant can serve as both a wait and a timeout; LongDelay, for example,
        /// is both the read timeout and the probe delay in the first series branch.
        /// </summary>
        private const int DefaultReadTimeout = 100;
        private const int ShortDelay = 50;
        private const int LongDelay = 400;
        private const int SlowResponseTimeout = 500;
        private const int FastResponseTimeout = 200;
        /// <summary>
        /// Per-link read timeouts kept here and read or written by the base class through the
        /// overrides below.
        /// </summary>
        private int lanReadTimeout = 250, rsReadTimeout = 250, usbReadTimeout = 150, ieeeReadTimeout = 2000;

        /// <summary>
        /// C# runs the field initializers before the base constructor, so the four per-link
        /// timeouts already hold 250, 250, 150 and 2000 if the base constructor reads them through
        /// the overrides.
        /// </summary>
        public DeviceScanner(AutoDetectOptions options) : base(options)
        {
            AppLogger.LogInfo(EncodedStrings.CachedString109());
            // ReadTimeout starts at the LAN read timeout and is then overwritten by
            // ConfigureTimeouts, so the series settings win.
            ReadTimeout = GetLanReadTimeout();
            ConfigureTimeouts();
        }
        /// <summary>
        /// These eight overrides just read or store the four fields with no range check, so any
        /// int, including zero or a negative value, is kept as given.
        /// </summary>
        protected sealed override int GetLanReadTimeout()
        {
            return lanReadTimeout;
        }
        protected sealed override void SetLanReadTimeout(int value)
        {
            lanReadTimeout = value;
        }
        protected sealed override int GetRsReadTimeout()
        {
            return rsReadTimeout;
        }
        protected sealed override void SetRsReadTimeout(int value)
        {
            rsReadTimeout = value;
        }
        protected sealed override int GetUsbReadTimeout()
        {
            return usbReadTimeout;
        }
        protected sealed override void SetUsbReadTimeout(int value)
        {
            usbReadTimeout = value;
        }
        protected sealed override int GetIeeeReadTimeout()
        {
            return ieeeReadTimeout;
        }
        protected sealed override void SetIeeeReadTimeout(int value)
        {
            ieeeReadTimeout = value;
        }

        /// <summary>
        /// Opens and closes nothing itself, yet DetectLanguage flushes ActiveAccess, so an active
        /// access must already exist before this runs; replies are not filtered through IsValidIdn.
        /// </summary>
        protected sealed override IEnumerable<Tuple<IDeviceProp, string, int>> DiscoverLanDevices(IEnumerable<int> addresses, string resource)
        {
            List<Tuple<IDeviceProp, string, int>> devices = new List<Tuple<IDeviceProp, string, int>>();

            // Cancellation is checked before the address is reported, so a cancelled address
            // raises no event and adds no progress.
            foreach (int address in addresses)
            {
                AppLogger.LogInfo(EncodedStrings.CachedString110() + address.ToString());

                if (IsCancellationRequested())
                {
                    AppLogger.LogInfo(EncodedStrings.CachedString70());
                    break;
                }
                this.RaiseAddressChanged(address.ToString());

                // Resetting language to SCPI on each pass sends DetectLanguage down its
                // fixed-language branch, so only the SCPI check is tried and GEN or Modbus devices
                // are never found over LAN.
                ELanguage? language = ELanguage.SCPI;
                base.RaiseLanguageChanged(language);
                EInterface interfaceType = EInterface.LAN;
                // interfaceName is the enum member's name text, here LAN, and is passed on
                // together with the enum value.
                string interfaceName = Enum.GetName(typeof(EInterface), interfaceType);

                if (this.DetectLanguage(address.ToString(), interfaceType, ref language))
                {
                    AppLogger.LogInfo(EncodedStrings.CachedString75() + address.ToString());
                    string idn = this.QueryIdn(language.Value);
                    if (idn != null)
                    {
                        AppLogger.LogInfo(EncodedStrings.CachedString77() + idn.Trim());

                        Tuple<IDeviceProp, string, int> device =
                            this.CreateDeviceTuple(address, idn, resource, interfaceName, interfaceType, language.Value, 0);

                        // A null tuple from CreateDeviceTuple drops the address silently, though
                        // progress still advances below.
                        if (device != null)
                        {
                            AppLogger.LogInfo(EncodedStrings.CachedString78() + address.ToString() + EncodedStrings.CachedString79() + resource + EncodedStrings.CachedString80());
                            devices.Add(device);
                        }
                    }
                    else
                    {
                        AppLogger.LogInfo(EncodedStrings.CachedString81() + address.ToString());
                    }
                }
                // Progress advances once per processed address whether or not a device answered;
                // for example, with a step of 5 and 20 addresses, 100 is added in all.
                ProgressPercent += ProgressStep;
                base.ReportProgress(ProgressPercent);
            }

            return devices;
        }

        /// <summary>
        /// Tries each baud rate from GetRsBaudRates in order, opening the port at that rate and
        /// probing every address, and returns as soon as a rate yields at least one device.
        /// </summary>
        protected sealed override IEnumerable<Tuple<IDeviceProp, string, int>> DiscoverRsDevices(IEnumerable<int> addresses, string resource)
        {
            List<Tuple<IDeviceProp, string, int>> devices = new List<Tuple<IDeviceProp, string, int>>();

            IEnumerable<int> baudRates = this.GetRsBaudRates();
            // A null rate list skips all probing and falls through to the final log with an empty
            // result.
            if (baudRates != null)
            {
                foreach (int baudRate in baudRates)
                {
                    // This break leaves the baud-rate loop and ends the scan of further rates.
                    if (IsCancellationRequested())
                    {
                        break;
                    }
                    RaiseBaudRateChanged(baudRate.ToString());

                    // language is reset to null for each rate, so DetectLanguage auto-detects on
                    // the first address; once it succeeds, the ref update fixes that language for
                    // the remaining addresses at this rate.
                    ELanguage? language = null; EInterface interfaceType = EInterface.RS;
                    string interfaceName = Enum.GetName(typeof(EInterface), interfaceType);

                    AppLogger.LogInfo(EncodedStrings.CachedString111() + resource + EncodedStrings.CachedString112() + baudRate.ToString());

                    // When the port fails to open, no address is probed, but CloseAccess below
                    // still runs for this rate.
                    if (this.TryOpenRs(baudRate.ToString(), resource))
                    {
                        AppLogger.LogInfo(EncodedStrings.CachedString58());
                        AppLogger.LogInfo(EncodedStrings.CachedString59());

                        string identity = this.ReadIdentity();
                        AppLogger.LogInfo(EncodedStrings.CachedString60() + identity);

                        foreach (int address in addresses)
                        {
                            AppLogger.LogInfo(EncodedStrings.CachedString110() + address.ToString());
                            this.RaiseAddressChanged(address.ToString());
                            // Here the address is reported before the cancellation check. The
                            // break leaves only the address loop, so the identity is still sent
                            // and the port closed, and the outer loop then stops at its own check
                            // unless devices were found.
                            if (IsCancellationRequested())
                            {
                                AppLogger.LogInfo(EncodedStrings.CachedString70());
                                break;
                            }

                            Tuple<IDeviceProp, string, int> device = null;

                            if (this.DetectLanguage(address.ToString(), interfaceType, ref language))
                            {
                                AppLogger.LogInfo(EncodedStrings.CachedString75() + address.ToString());
                                string idn = this.QueryIdn(language.Value);

                                if (idn != null)
                                {
                                    // An IDN is kept only when IsValidIdn returns false; when it
                                    // returns true, the reply is logged with an extra suffix and
                                    // the address is skipped.
                                    if (!this.IsValidIdn(idn, language.Value))
                                    {
                                        AppLogger.LogInfo(EncodedStrings.CachedString77() + idn.Trim());
                                        device = this.CreateDeviceTuple(address, idn, resource, interfaceName, interfaceType, language.Value, baudRate);

                                        if (device != null)
                                        {
                                            AppLogger.LogInfo(EncodedStrings.CachedString78() + address.ToString() + EncodedStrings.CachedString79() + resource + EncodedStrings.CachedString80());
                                            devices.Add(device);
                                        }
                                    }
                                    else
                                    {
                                        AppLogger.LogInfo(EncodedStrings.CachedString77() + idn + EncodedStrings.CachedString113());
                                    }
                                }
                                else
                                {
                                    AppLogger.LogInfo(EncodedStrings.CachedString81() + address.ToString());
                                }
                            }
                            ProgressPercent += ProgressStep;
                            base.ReportProgress(ProgressPercent);
                        }

                        if (!string.IsNullOrEmpty(identity))
                        {
                            AppLogger.LogInfo(EncodedStrings.CachedString61() + identity + EncodedStrings.CachedString62());
                            this.SendCommand(identity);
                        }
                    }

                    // CloseAccess runs once per baud rate, whether or not TryOpenRs succeeded.
                    this.CloseAccess();

                    // The first rate that yields any device ends the scan; for example, with rates
                    // 9600 then 19200 and a device found at 9600, 19200 is never tried.
                    if (devices.Count > 0)
                    {
                        AppLogger.LogInfo(EncodedStrings.CachedString63() + resource + EncodedStrings.CachedString64());
                        return devices;
                    }
                }
            }
            // Reached when the rate list is null or empty, when every rate found nothing, or when
            // cancellation broke the loop before any device was found.
            AppLogger.LogInfo(EncodedStrings.CachedString63() + resource + EncodedStrings.CachedString64());
            return devices;
        }

        /// <summary>
        /// Opens the USB resource once and probes all addresses over it; language is shared across
        /// the whole loop, so the first language detected is the only one checked for later
        /// addresses.
        /// </summary>
        protected sealed override IEnumerable<Tuple<IDeviceProp, string, int>> DiscoverUsbDevices(IEnumerable<int> addresses, string resource)
        {
            List<Tuple<IDeviceProp, string, int>> devices = new List<Tuple<IDeviceProp, string, int>>();

            ELanguage? language = null; EInterface interfaceType = EInterface.USB;
            string interfaceName = Enum.GetName(typeof(EInterface), interfaceType);
            AppLogger.LogInfo(EncodedStrings.CachedString114() + resource);
            // On open failure the loop is skipped, and an empty list is returned after
            // CloseAccess.
            if (TryOpenUsb(resource))
            {
                AppLogger.LogInfo(EncodedStrings.CachedString58());
                AppLogger.LogInfo(EncodedStrings.CachedString59());

                string identity = this.ReadIdentity();
                AppLogger.LogInfo(EncodedStrings.CachedString60() + identity);

                foreach (int address in addresses)
                {
                    if (IsCancellationRequested())
                    {
                        AppLogger.LogInfo(EncodedStrings.CachedString70());
                        break;
                    }
                    this.RaiseAddressChanged(address.ToString());
                    AppLogger.LogInfo(EncodedStrings.CachedString110() + address.ToString());
                    if (this.DetectLanguage(address.ToString(), EInterface.USB, ref language))
                    {
                        AppLogger.LogInfo(EncodedStrings.CachedString75() + address.ToString());
                        string idn = this.QueryIdn(language.Value);
                        if (idn != null)
                        {
                            AppLogger.LogInfo(EncodedStrings.CachedString77() + idn.Trim());
                            // Unlike the RS path, the reply is logged before the IsValidIdn test;
                            // again, only a false result leads to CreateDeviceTuple.
                            if (!this.IsValidIdn(idn, language.Value))
                            {
                                Tuple<IDeviceProp, string, int> device =
                                    this.CreateDeviceTuple(address, idn, resource, interfaceName, interfaceType, language.Value, 0);

                                if (device != null)
                                {
                                    AppLogger.LogInfo(EncodedStrings.CachedString78() + address.ToString() + EncodedStrings.CachedString79() + resource + EncodedStrings.CachedString80());
                                    devices.Add(device);
                                }
                            }
                            else
                            {
                                AppLogger.LogInfo(EncodedStrings.CachedString77() + idn + EncodedStrings.CachedString113());
                            }
                        }
                        else
                        {
                            AppLogger.LogInfo(EncodedStrings.CachedString81() + address.ToString());
                        }
                    }
                    ProgressPercent += ProgressStep;
                    base.ReportProgress(ProgressPercent);
                }

                if (!string.IsNullOrEmpty(identity))
                {
                    AppLogger.LogInfo(EncodedStrings.CachedString61() + identity + EncodedStrings.CachedString62());
                    this.SendCommand(identity);
                }
            }

            this.CloseAccess();
            return devices;
        }

        /// <summary>
        /// Probes GPIB addresses over one opened IEEE resource, auto-detecting the language on the
        /// first address and keeping it for the rest through the shared ref variable; no IsValidIdn
        /// filter is applied.
        /// </summary>
        protected sealed override IEnumerable<Tuple<IDeviceProp, string, int>> DiscoverIeeeDevices(IEnumerable<int> addresses, string resource)
        {
            List<Tuple<IDeviceProp, string, int>> devices = new List<Tuple<IDeviceProp, string, int>>();

            AppLogger.LogInfo(EncodedStrings.CachedString115() + resource);
            ELanguage? language = null;
            // SCPI is announced to listeners up front even though language stays null, so
            // DetectLanguage may later raise a different language.
            base.RaiseLanguageChanged(ELanguage.SCPI);
            EInterface interfaceType = EInterface.GPIB;
            string interfaceName = Enum.GetName(typeof(EInterface), interfaceType);

            if (this.TryOpenIeeeDevice(resource))
            {
                AppLogger.LogInfo(EncodedStrings.CachedString58());
                AppLogger.LogInfo(EncodedStrings.CachedString59());

                string identity = this.ReadIdentity();
                AppLogger.LogInfo(EncodedStrings.CachedString60() + identity);

                foreach (int address in addresses)
                {
                    if (IsCancellationRequested())
                    {
                        AppLogger.LogInfo(EncodedStrings.CachedString70());
                        break;
                    }
                    this.RaiseAddressChanged(address.ToString());

                    AppLogger.LogInfo(EncodedStrings.CachedString110() + address.ToString());
                    if (this.DetectLanguage(address.ToString(), EInterface.GPIB, ref language))
                    {
                        AppLogger.LogInfo(EncodedStrings.CachedString75() + address.ToString());
                        string idn = this.QueryIdn(language.Value);
                        if (idn != null)
                        {
                            AppLogger.LogInfo(EncodedStrings.CachedString77() + idn.Trim());
                            Tuple<IDeviceProp, string, int> device =
                                this.CreateDeviceTuple(address, idn, resource, interfaceName, interfaceType, language.Value, 0);

                            if (device != null)
                            {
                                AppLogger.LogInfo(EncodedStrings.CachedString78() + address.ToString() + EncodedStrings.CachedString79() + resource + EncodedStrings.CachedString80());
                                devices.Add(device);
                            }
                        }
                        else
                        {
                            AppLogger.LogInfo(EncodedStrings.CachedString81() + address.ToString());
                        }
                    }
                    ProgressPercent += ProgressStep;
                    base.ReportProgress(ProgressPercent);
                }

                if (!string.IsNullOrEmpty(identity))
                {
                    AppLogger.LogInfo(EncodedStrings.CachedString61() + identity + EncodedStrings.CachedString62());
                    this.SendCommand(identity);
                }
            }
            // CloseAccess runs whether or not the resource opened.
            this.CloseAccess();
            return devices;
        }

        /// <summary>
        /// Probes Modbus addresses over the existing active access, fixing the language to
        /// Registers so DetectLanguage only runs the Modbus register check. Because the language is
        /// preset, the CurrentStage gate in DetectLanguage is not consulted here.
        /// </summary>
        protected sealed override IEnumerable<Tuple<IDeviceProp, string, int>> DiscoverModbusDevices(IEnumerable<int> addresses, string resource)
        {
            List<Tuple<IDeviceProp, string, int>> devices = new List<Tuple<IDeviceProp, string, int>>();

            ELanguage? language = ELanguage.Registers;
            EInterface interfaceType = EInterface.Modbus;
            string interfaceName = Enum.GetName(typeof(EInterface), interfaceType);

            foreach (int address in addresses)
            {
                if (IsCancellationRequested())
                {
                    AppLogger.LogInfo(EncodedStrings.CachedString70());
                    break;
                }
                this.RaiseAddressChanged(address.ToString());
                AppLogger.LogInfo(EncodedStrings.CachedString110() + address.ToString());
                if (this.DetectLanguage(address.ToString(), interfaceType, ref language))
                {
                    AppLogger.LogInfo(EncodedStrings.CachedString75() + address.ToString());
                    // The identity comes from a register read instead of QueryIdn, so the
                    // lower-case substring filter of QueryIdn does not apply here.
                    string idn = this.ReadRegisterString(EncodedStrings.CachedString51());
                    if (idn != null)
                    {
                        AppLogger.LogInfo(EncodedStrings.CachedString77() + idn.Trim());

                        Tuple<IDeviceProp, string, int> device =
                            this.CreateDeviceTuple(address, idn, resource, interfaceName, interfaceType, language.Value, 0);

                        if (device != null)
                        {
                            AppLogger.LogInfo(EncodedStrings.CachedString78() + address.ToString() + EncodedStrings.CachedString79() + resource + EncodedStrings.CachedString80());
                            devices.Add(device);
                        }

                    }
                    else
                    {
                        AppLogger.LogInfo(EncodedStrings.CachedString81() + address.ToString());
                    }

                }
                ProgressPercent += ProgressStep;
                base.ReportProgress(ProgressPercent);
            }
            return devices;
        }

        /// <summary>
        /// Waits ProbeDelay and flushes pending input, then either confirms a preset language or
        /// picks one. With language null it tries SCPI, then GEN, then Modbus registers (the last
        /// only in the Modbus stage); the first enabled check that succeeds writes the language
        /// back through ref and raises the language event. For example, if SCPI is enabled but
        /// TryCheckDevice fails, and GEN is enabled with TryCheckIdn passing, the result is GEN and
        /// true.
        /// </summary>
        private bool DetectLanguage(string address, EInterface interfaceType, ref ELanguage? language)
        {
            this.WaitMilliseconds(ProbeDelay);
            this.ActiveAccess.IOAccess.FlushData();

            if (!language.HasValue)
            {
                if (this.IsScpiEnabled() && this.TryCheckDevice(address))
                {
                    language = ELanguage.SCPI;
                    AppLogger.LogInfo(EncodedStrings.CachedString116());
                    base.RaiseLanguageChanged(language);
                    return true;
                }

                if (this.IsGenEnabled() && this.TryCheckIdn(address))
                {
                    language = ELanguage.GEN;
                    AppLogger.LogInfo(EncodedStrings.CachedString117());
                    base.RaiseLanguageChanged(language);
                    return true;
                }

                // Modbus is tried during auto-detection only in the Modbus stage.
                if (this.CurrentStage == ScanStage.Modbus && this.IsModbusEnabled() && this.TryCheckModbusRegister(address))
                {
                    language = ELanguage.Registers;
                    AppLogger.LogInfo(EncodedStrings.CachedString118());
                    base.RaiseLanguageChanged(language);
                    return true;
                }
                return false;
            }
            else
            {
                // With a preset language, only that language's check runs and no language event is
                // raised; each check still requires its enable flag.
                if (language == ELanguage.SCPI)
                {
                    return this.IsScpiEnabled() && this.TryCheckDevice(address);
                }
                if (language == ELanguage.GEN)
                {
                    return this.IsGenEnabled() && this.TryCheckIdn(address);
                }
                if (language == ELanguage.Registers)
                {
                    return this.IsModbusEnabled() && this.TryCheckModbusRegister(address);
                }
            }
            // Reached when the preset language is none of SCPI, GEN or Registers.
            return false;
        }

        /// <summary>
        /// Waits SettleDelay, flushes input, switches the device to the language, then reads one
        /// reply within IdnTimeout. It returns the raw ASCII reply, untrimmed and in its original
        /// case, only when its lower-cased text contains the encoded string; otherwise, or when
        /// there is no reply, it returns null.
        /// </summary>
        private string QueryIdn(ELanguage language)
        {
            this.WaitMilliseconds(SettleDelay);
            this.ActiveAccess.IOAccess.FlushData();

            // SetLanguage is expected to issue the identity query whose reply is read next with
            // IdnTimeout.
            base.SetLanguage(language);
            byte[] response = this.ReadResponse(IdnTimeout);
            if (response != null)
            {
                string idn = Encoding.ASCII.GetString(response);

                // Only the reply is lower-cased, so the comparison string must itself be
                // lower-case to match.
                if (idn.ToLower().Contains(EncodedStrings.CachedString0()))
                {
                    return idn;
                }
            }
            return null;
        }

        /// <summary>
        /// The first series flag takes precedence over the second, and the defaults apply when
        /// neither is set. For each probed address, DetectLanguage waits ProbeDelay and QueryIdn
        /// waits SettleDelay, so a found device costs 50 + 50 = 100 ms of fixed waiting by default,
        /// 50 + 400 = 450 ms in the second branch and 400 + 400 = 800 ms in the first, before any
        /// reply timeouts.
        /// </summary>
        private void ConfigureTimeouts()
        {
            if (this.IsGenesysEnabled())
            {
                this.ReadTimeout = LongDelay;
                this.IdnTimeout = SlowResponseTimeout;
                this.QueryTimeout = SlowResponseTimeout;
                this.ProbeDelay = LongDelay;
                this.SettleDelay = LongDelay;
            }
            else if (this.IsZPlusEnabled())
            {
                this.ReadTimeout = SlowResponseTimeout;
                this.IdnTimeout = FastResponseTimeout;
                this.QueryTimeout = FastResponseTimeout;
                this.ProbeDelay = ShortDelay;
                this.SettleDelay = LongDelay;
            }
            else
            {
                this.ReadTimeout = DefaultReadTimeout;
                this.IdnTimeout = FastResponseTimeout;
                this.QueryTimeout = FastResponseTimeout;
                this.ProbeDelay = ShortDelay;
                this.SettleDelay = ShortDelay;
            }
        }
        
    }
}
