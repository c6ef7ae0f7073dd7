/*
 * Parses instrument identification (IDN) replies and maps them to product series, product objects,
 * rated values, firmware versions and command languages. An IDN is trimmed and split on commas and
 * line breaks into maker, model-with-ratings, serial number and revision fields. Each public
 * parser first checks the maker field with IsDeviceOfFenleVik and returns null or NONE for any
 * other maker. The model prefix, rated voltage and rated current are cut from the second field
 * character by character, and ResolveSeriesInModel matches the prefix against each product's
 * AllModels list. All members are static and share only read-only delimiter and threshold values,
 * so no call order is required.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Resources;
using VirtualControlPanel.Products.DeviceProperties;
using VirtualControlPanel.Products.Enums;
using VirtualControlPanel.Products.Interfaces;
using VirtualControlPanel.Products.Products.AC;
using VirtualControlPanel.Products.Products.DC;

namespace VirtualControlPanel.Products
{
    public static class ProductResolver
    {
        /// <summary>
        /// Field separators for an IDN. Trim runs before every Split, so a trailing line break does
        /// not add an empty last field.
        /// </summary>
        private static readonly char[] Delimiters = { ',', '\n', '\r' };
        /// <summary>
        /// Separates rated voltage from rated current inside the model field, as in "30-50".
        /// </summary>
        private static readonly char[] Hypen = { '-' };
        private const string prirovex = "prirovex";
        private const string lambda = "lambda";
        /// <summary>
        /// Boundary between low and high voltage. A rating equal to 30 counts as low.
        /// </summary>
        private static readonly int VoltageThreshold = 30;
        private static readonly char VersionDelimiter = '-';
        /// <summary>
        /// Separates the entries of a comma-separated firmware list in the revision field.
        /// </summary>
        private static readonly char OptionalFirmwaresDelimiter = ',';
        /// <summary>
        /// Separates a firmware name from its version inside one revision part, as in "name:1.2".
        /// </summary>
        private static readonly char FirmwareNameVersionDelimiter = ':';
        private const string REV = "REV";
        private const string lan = "lan";
        private const string ieee = "ieee";
        private const string ethercat = "ethercat";
        private const string modbus = "modbus";
        /// <summary>
        /// Interface takes precedence over language: LAN and GPIB always give SCPI and EtherCAT
        /// gives SDOPDO, whatever the language argument is. For any other interface the language
        /// string must equal an ELanguage name exactly, including case. For example, interface
        /// "USB" with language "GEN" gives GEN. If nothing matches, a plain Exception is thrown, so
        /// callers must pass a recognized pair.
        /// </summary>
        public static ELanguage GetLanguageType(string SelectedInterface, string language)
        {

            if (SelectedInterface == Enum.GetName(typeof(EInterface), EInterface.LAN))
            {
                return ELanguage.SCPI;
            }
            else if (SelectedInterface == Enum.GetName(typeof(EInterface), EInterface.EtherCAT))
            {
                return ELanguage.SDOPDO;
            }
            else if (SelectedInterface == Enum.GetName(typeof(EInterface), EInterface.GPIB))
            {
                return ELanguage.SCPI;
            }
            else if (language == Enum.GetName(typeof(ELanguage), ELanguage.SCPI))
            {
                return ELanguage.SCPI;
            }
            else if (language == Enum.GetName(typeof(ELanguage), ELanguage.GEN))
            {
                return ELanguage.GEN;
            }
            else if (language == Enum.GetName(typeof(ELanguage), ELanguage.Registers))
            {
                return ELanguage.Registers;
            }
            else if (language == Enum.GetName(typeof(ELanguage), ELanguage.SDOPDO))
            {
                return ELanguage.SDOPDO;
            }
            
            throw new Exception();
        }

        /// <summary>
        /// Returns false both when the voltage cannot be parsed and when it is above 30. Because of
        /// this, IsLowVoltage and IsHighVoltage can both be false for the same IDN.
        /// </summary>
        public static bool IsLowVoltage(string IDN)
        {
            // double.TryParse uses the invariant culture, so a dotted value like "12.5" parses
            // the same in every locale.
            if (double.TryParse(ResolveRatedVoltage(IDN), NumberStyles.Float, CultureInfo.InvariantCulture, out var Voltage))
            {
                // Example: "30" gives 30 <= 30, so true. "60" gives false.
                if (Voltage <= VoltageThreshold)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Mirror of IsLowVoltage using a strict greater-than, so a rating of exactly 30 is never
        /// high. An unparseable or null rating returns false.
        /// </summary>
        public static bool IsHighVoltage(string IDN)
        {
            if (double.TryParse(ResolveRatedVoltage(IDN), NumberStyles.Float, CultureInfo.InvariantCulture, out var Voltage))
            {
                if (Voltage > VoltageThreshold)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Builds a series-specific product from the model prefix and the rated voltage and current
        /// strings. Null comes back for another maker, any null part, a model in no known series,
        /// or any exception (including a null IDN). An empty voltage string is not null, so it
        /// still reaches a constructor.
        /// </summary>
        public static ISeries ResolveSeriesProduct(string IDN)
        {
            try
            {
                if (!IsDeviceOfFenleVik(IDN.Trim().Split(Delimiters)[0]))
                {
                    return null;
                }
                var model = ResolveModel(IDN);
                var RatedVoltage = ResolveRatedVoltage(IDN);
                var RatedCurrent = ResolveRatedCurrent(IDN);
                var eseries = ResolveSeriesInModel(model);
                // ESeries.GenesysPlusAC and NONE fall to the default case, so only the three
                // DC-side series produce an object.
                if (model != null && RatedVoltage != null && RatedCurrent != null)
                {
                    switch (eseries)
                    {
                        case ESeries.Genesys:
                            return new GenesysProduct(RatedVoltage, RatedCurrent, model);
                        case ESeries.GenesysPlusDC:
                            return new GenesysPlusDCProduct(RatedVoltage, RatedCurrent, model);
                        case ESeries.ZPlus:
                            return new ZPlusProduct(RatedVoltage, RatedCurrent, model);

                        default:
                            break;
                    }

                }
                else
                {
                    return null;
                }
                return null;
            }
            catch
            {
                return null;
            }

        }
        /// <summary>
        /// Reads the fourth IDN field as a revision. A missing fourth field gives an empty
        /// dictionary, while another maker or an unknown series gives null. The revision is split
        /// on '-' and only one or two parts are accepted; three or more fall through to the final
        /// null.
        /// </summary>
        public static IDictionary<EVersionType, Version> ResolveFirmwareVersion(string IDN)
        {
            if (IDN != null)
            {
                var splittedIDN = IDN.Trim().Split(Delimiters);
                if (!IsDeviceOfFenleVik(splittedIDN[0]))
                    return null;
                string revision;
                try
                {
                    revision = splittedIDN[3];
                }
                catch
                {
                    return new Dictionary<EVersionType, Version>();
                }
                // The series decides which EVersionType an unnamed version is stored under.
                var series = ResolveESeries(IDN);
                if (revision != null)
                {
                    if (series == ESeries.NONE)
                        return null;
                    var versions = revision.Split(VersionDelimiter);
                    var dict = new Dictionary<EVersionType, Version>();
                    if (versions.Count() > 0 && versions.Count() < 3)
                    {
                        for (var i = 0; i < versions.Count(); i++)
                        {
                            var version = versions.ElementAt(i);
                            // A "name:version" part maps the name through
                            // GetFirmwareTypeFromString. An unrecognized name is tolerated only in
                            // the first part, where it becomes the series' main firmware.
                            if (version.Contains(FirmwareNameVersionDelimiter))
                            {
                                var firmwarenameversions = version.Split(FirmwareNameVersionDelimiter);
                                try
                                {
                                    if (!string.IsNullOrEmpty(firmwarenameversions.ElementAt(0)) && !string.IsNullOrEmpty(firmwarenameversions.ElementAt(1)))
                                    {
                                        var eVersionType = GetFirmwareTypeFromString(firmwarenameversions.ElementAt(0));
                                        // Version needs at least major and minor components, so a
                                        // bare "2" throws. The exception is swallowed and the
                                        // method returns null.
                                        var version_ = new Version(firmwarenameversions.ElementAt(1));
                                        if (eVersionType != null)
                                        {
                                            dict.Add(eVersionType.Value, version_);
                                            continue;
                                        }
                                        else if (eVersionType == null && i == 0)
                                        {
                                            if (series == ESeries.GenesysPlusDC)
                                            {
                                                dict.Add(EVersionType.GenesysPlusMasterControl, version_);
                                                continue;
                                            }
                                            else if (series == ESeries.ZPlus)
                                            {
                                                dict.Add(EVersionType.ZPlusMainFirmware, version_);
                                                continue;
                                            }
                                            else if (series == ESeries.Genesys)
                                            {
                                                dict.Add(EVersionType.GenesysMainFirmware, version_);
                                                continue;
                                            }
                                        }
                                    }
                                }
                                catch
                                {
                                }
                                // Reached when a named part has an empty side, an unrecognized
                                // name after the first part, or a parse or duplicate-key failure.
                                // Any of these rejects the whole revision.
                                return null;
                            }
                            else
                            {
                                // An unnamed part is the series' main firmware. Example: ZPlus
                                // "2.5" gives ZPlusMainFirmware 2.5. Two unnamed parts on ZPlus
                                // add the same key twice, and the ArgumentException from Add ends
                                // in null.
                                try
                                {
                                    if (!string.IsNullOrEmpty(version))
                                    {
                                        if (series == ESeries.GenesysPlusDC)
                                        {
                                            var _version = new Version(version);
                                            dict.Add(EVersionType.GenesysPlusMasterControl, _version);
                                            continue;
                                        }
                                        else if (series == ESeries.ZPlus)
                                        {
                                            var _version = new Version(version);
                                            dict.Add(EVersionType.ZPlusMainFirmware, _version);
                                            continue;
                                        }
                                        else if (series == ESeries.Genesys)
                                        {
                                            version = version.ToLower();

                                            // For Genesys, a single letter a to e (after
                                            // lower-casing) is recorded as FirmwareOptional, with
                                            // a version taken from the string table rather than
                                            // from the IDN.
                                            if (version.Length == 1 && version[0] >= 'a' && version[0] <= 'e')
                                            {
                                                var _version = new Version(StringTable.GetString0());
                                                dict.Add(EVersionType.FirmwareOptional, _version);
                                            }
                                            else
                                            {
                                                var _version = new Version(version);
                                                dict.Add(EVersionType.GenesysMainFirmware, _version);
                                            }
                                            continue;
                                        }
                                    }
                                }
                                catch
                                {

                                }
                                return null;

                            }
                        }
                        return dict;
                    }
                }



            }
            return null;
        }
        /// <summary>
        /// Returns true as soon as any entry in the comma-separated firmware list fails to parse as
        /// a Version, including an empty entry such as one from a trailing comma. When every entry
        /// parses, or there is no list, it returns false.
        /// </summary>
        public static bool IsGENLanguageCustomDevice(string revisions)
        {
            if (revisions != null)
            {
                var splittedRevisions = revisions.Split(FirmwareNameVersionDelimiter);
                int FirmwaresIndex;
                // Three colon-separated parts whose first equals the table entry move the list one
                // position right, to index 2.
                if (splittedRevisions.Count() == 3 && splittedRevisions.ElementAt(0) == StringTable.GetString1())
                {
                    FirmwaresIndex = 2;
                }
                else
                {
                    FirmwaresIndex = 1;
                }
                // With no colon, Split returns a single element, so ElementAtOrDefault gives null
                // and the method returns false.
                var Firmwares = splittedRevisions.ElementAtOrDefault(FirmwaresIndex)?.Split(OptionalFirmwaresDelimiter);
                if (Firmwares != null)
                {
                    if (Firmwares.Any())
                    {
                        for (var x = 0; x < Firmwares.Count(); x++)
                        {
                            var firmware = Firmwares.ElementAt(x);
                            try
                            {
                                var version = new Version(firmware);
                            }
                            catch
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Expects "prefix:v1,v2,..." and maps versions by position. Index 0 is interface, 1 master
        /// control, 2 display and 3 optional. Example: "x:1.0,2.0,3.0" gives three entries. A
        /// missing colon, five or more entries, or any unparsable entry returns null, never a
        /// partial dictionary.
        /// </summary>
        public static IDictionary<EVersionType, Version> ResolveAllFirmwareVersions(string Firmwares)
        {
            if (Firmwares != null)
            {
                var versions = Firmwares.Split(FirmwareNameVersionDelimiter);
                if (versions.Count() >= 2)
                {
                    var versionsOnly = versions.ElementAt(1)?.Split(OptionalFirmwaresDelimiter);
                    var dict = new Dictionary<EVersionType, Version>();
                    // Only the text between the first and second colon is used. Anything after a
                    // second colon is ignored.
                    if (versionsOnly != null && versionsOnly.Count() > 0 && versionsOnly.Count() < 5)
                    {
                        for (var i = 0; i < versionsOnly.Count(); i++)
                        {
                            var version = versionsOnly.ElementAt(i);
                            try
                            {

                                var _version = new Version(version);


                                switch (i)
                                {
                                    case 0:
                                        dict.Add(EVersionType.GenesysPlusInterafce, _version);
                                        break;
                                    case 1:
                                        dict.Add(EVersionType.GenesysPlusMasterControl, _version);
                                        break;
                                    case 2:
                                        dict.Add(EVersionType.GenesysPlusDisplay, _version);
                                        break;
                                    case 3:
                                        dict.Add(EVersionType.FirmwareOptional, _version);
                                        break;
                                    default:
                                        return null;
                                }
                            }
                            catch
                            {
                                return null;
                            }
                        }
                        return dict;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Lower-cases the name before comparing, so a table entry matches only if it is itself
        /// lower case. Unknown or blank names give null, which the caller treats as unnamed.
        /// </summary>
        private static EVersionType? GetFirmwareTypeFromString(string firmwareType)
        {
            if (string.IsNullOrEmpty(firmwareType) || string.IsNullOrWhiteSpace(firmwareType))
            {
                return null;
            }
            firmwareType = firmwareType.ToLower();
            if (firmwareType == StringTable.GetString2())
            {
                return EVersionType.LANOptional;
            }
            else if (firmwareType == StringTable.GetString3())
            {
                return EVersionType.IEEEOptional;
            }
            else if (firmwareType == StringTable.GetString4())
            {
                return EVersionType.EtherCATOptional;
            }
            else if (firmwareType == StringTable.GetString5())
            {
                return EVersionType.ModbusOptional;
            }

            return null;
        }
        /// <summary>
        /// Returns the display name of the series by asking a default-constructed product. There is
        /// no try block, so a null IDN throws instead of returning null.
        /// </summary>
        public static string ResolveSeries(string IDN)
        {
            if (!IsDeviceOfFenleVik(IDN.Trim().Split(Delimiters)[0]))
            {
                return null;
            }
            var model = ResolveModel(IDN);
            var eseries = ResolveSeriesInModel(model);
            switch (eseries)
            {
                case ESeries.Genesys:
                    return new GenesysProduct().GetSeriesName();
                case ESeries.GenesysPlusDC:
                    return new GenesysPlusDCProduct().GetSeriesName();
                case ESeries.ZPlus:
                    return new ZPlusProduct().GetSeriesName();

                default:
                    break;
            }

            return null;
        }

        /// <summary>
        /// Valid means the maker passes, the model is not blank, voltage and current parse (with
        /// the current culture) to values above zero, and the firmware result is not null. An IDN
        /// with no revision field still passes, because ResolveFirmwareVersion returns an empty
        /// dictionary in that case.
        /// </summary>
        public static bool IsIDNValid(string IDN)
        {
            // The single & evaluates both null checks without short-circuit, but the && that
            // follows still stops before IsDeviceOfFenleVik for a null or blank IDN.
            if (!string.IsNullOrEmpty(IDN) & !string.IsNullOrWhiteSpace(IDN) && IsDeviceOfFenleVik(IDN))
            {
                var model = ResolveModel(IDN);
                var ratedVoltage = ResolveRatedVoltage(IDN);
                var ratedCurrent = ResolveRatedCurrent(IDN);
                var firmwareVersion = ResolveFirmwareVersion(IDN);
                if (!string.IsNullOrWhiteSpace(model) && !string.IsNullOrEmpty(model) && double.TryParse(ratedVoltage, out var RatedVoltage)
                    && double.TryParse(ratedCurrent, out var RatedCurrent) && RatedVoltage > 0 && RatedCurrent > 0 && firmwareVersion != null)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The maker is checked against the same two string table entries that
        /// IsDeviceOfFenleVik uses, so the two checks agree.
        /// </summary>
        public static ESeries ResolveESeries(string IDN)
        {
            // Throws on a null IDN, unlike the try-wrapped parsers.
            var Company = IDN.Trim().Split(Delimiters)[0];
            if (!Company.ToLower().Contains(StringTable.GetString6()) && !Company.ToLower().Contains(StringTable.GetString7()))
            {
                return ESeries.NONE;
            }

            var model = ResolveModel(IDN);

            return ResolveSeriesInModel(model);
        }

        /// <summary>
        /// Compares the exact display string with each product's GetSeriesName. It is the only
        /// resolver here that can return GenesysPlusAC.
        /// </summary>
        public static ESeries ResolveSeriesName(string seriesName)
        {
            if (string.IsNullOrEmpty(seriesName) || string.IsNullOrWhiteSpace(seriesName))
            {
                return ESeries.NONE;
            }
            if (seriesName == new GenesysPlusDCProduct().GetSeriesName())
            {
                return ESeries.GenesysPlusDC;
            }
            else if (seriesName == new GenesysPlusACProduct().GetSeriesName())
            {
                return ESeries.GenesysPlusAC;
            }
            else if (seriesName == new ZPlusProduct().GetSeriesName())
            {
                return ESeries.ZPlus;
            }
            else if (seriesName == new GenesysProduct().GetSeriesName())
            {
                return ESeries.Genesys;
            }


            return ESeries.NONE;
        }

        /// <summary>
        /// The model is every character of the second field before the first digit or dot. Example:
        /// "GEN30-50" gives "GEN". A second field that starts with a digit gives "", and a missing
        /// field or a null IDN gives null through the catch.
        /// </summary>
        public static string ResolveModel(string IDN)
        {
            try
            {

                var splittedIDN = IDN.Trim().Split(Delimiters);
                if (!IsDeviceOfFenleVik(splittedIDN[0]))
                {
                    return null;
                }
                var Model = string.Empty;
                var UnSplittedModel = splittedIDN[1];
                foreach (var model in UnSplittedModel)
                {
                    if (IsDigitOrDot(model))
                    {
                        break;
                    }
                    Model += model.ToString();
                }
                return Model;
            }
            catch
            {
                return null;
            }


        }

        /// <summary>
        /// Removes the model prefix and then keeps the leading digits and dots. Example: "GEN30-50"
        /// becomes "30-50", which gives "30". An empty model gives null. A digit-less remainder
        /// such as "-50" gives "" rather than null.
        /// </summary>
        public static string ResolveRatedVoltage(string IDN)
        {
            try
            {

                var splittedIDN = IDN.Trim().Split(Delimiters);
                if (!IsDeviceOfFenleVik(splittedIDN[0]))
                {
                    return null;
                }
                var Model = string.Empty;
                var UnSplittedModel = splittedIDN[1];
                foreach (var model in UnSplittedModel)
                {
                    if (IsDigitOrDot(model))
                    {
                        break;
                    }
                    Model += model.ToString();
                }
                if (!string.IsNullOrEmpty(Model))
                {
                    // Replace removes every occurrence of the prefix in the field, not only the
                    // leading one.
                    var UnSplittedRateds = splittedIDN[1].Replace(Model, string.Empty);
                    var Voltage = string.Empty;
                    foreach (var voltage in UnSplittedRateds)
                    {
                        if (!IsDigitOrDot(voltage))
                        {
                            break;
                        }
                        Voltage += voltage.ToString();
                    }
                    return Voltage;
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Splits the remainder on '-' and reads leading digits and dots from the second piece.
        /// Example: "GEN30-50A" gives "50". A field with no hyphen makes index 1 throw, which
        /// returns null.
        /// </summary>
        public static string ResolveRatedCurrent(string IDN)
        {
            try
            {

                var splittedIDN = IDN.Trim().Split(Delimiters);
                if (!IsDeviceOfFenleVik(splittedIDN[0]))
                {
                    return null;
                }
                var Model = string.Empty;
                var UnSplittedModel = splittedIDN[1];
                foreach (var model in UnSplittedModel)
                {
                    if (IsDigitOrDot(model))
                    {
                        break;
                    }
                    Model += model.ToString();
                }
                if (!string.IsNullOrEmpty(Model))
                {
                    var UnSplittedRateds = splittedIDN[1].Replace(Model, string.Empty).Split(Hypen);
                    var current = string.Empty;
                    foreach (var _current in UnSplittedRateds[1])
                    {
                        if (!IsDigitOrDot(_current))
                        {
                            break;
                        }
                        current += _current.ToString();
                    }
                    return current;
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Accepts only the ASCII digits 0 to 9 and '.', not other Unicode digits. Signs and
        /// letters end the scans above.
        /// </summary>
        private static bool IsDigitOrDot(char character)
        {
            if (character >= '0' && character <= '9' || character == '.')
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns {company, model, voltage, current, serial, firmwares}. It needs at least four
        /// IDN fields and a hyphen in the ratings, otherwise the index exception gives null. The
        /// voltage and current strings keep any trailing letters, unlike ResolveRatedVoltage and
        /// ResolveRatedCurrent. Example: "GEN30-50" gives "30" and "50".
        /// </summary>
        public static string[] ParsPropertiesFromSCPI(string IDN)
        {
            try
            {
                var splittedIDN = IDN.Trim().Split(Delimiters);
                var companyIndex = 0;
                var modelNameIndex = 1;
                // The voltage and current indexes point into the hyphen-split ratings, not into
                // the IDN fields.
                var ratedVoltageIndex = 0;
                var ratedCurrentIndex = 1;
                var serialNumberIndex = 2;
                var firmwaresIndex = 3;

                var Company = splittedIDN[companyIndex];
                if (!IsDeviceOfFenleVik(Company))
                {
                    return null;
                }
                var ModelName = ResolveModel(IDN);
                var UnSplittedModel = splittedIDN[modelNameIndex];
                var UnSplittedRateds = UnSplittedModel.Replace(ModelName, string.Empty).Split(Hypen);
                var RatedVoltageString = UnSplittedRateds[ratedVoltageIndex];
                var RatedCurrentString = UnSplittedRateds[ratedCurrentIndex];
                var SerialNumber = splittedIDN[serialNumberIndex];
                var Firmwares = splittedIDN[firmwaresIndex];

                return new string[] { Company, ModelName, RatedVoltageString, RatedCurrentString, SerialNumber, Firmwares };
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Same extraction as ParsPropertiesFromSCPI, but it returns only the first four values, so
        /// an IDN with just the maker and model fields is enough.
        /// </summary>
        public static string[] ParsPropertiesFromGEN(string IDN)
        {
            try
            {
                var splittedIDN = IDN.Trim().Split(Delimiters);
                var companyIndex = 0;
                var modelNameIndex = 1;
                var ratedVoltageIndex = 0;
                var ratedCurrentIndex = 1;


                var Company = splittedIDN[companyIndex];
                if (!IsDeviceOfFenleVik(Company))
                {
                    return null;
                }
                var ModelName = ResolveModel(IDN);

                var UnSplittedModel = splittedIDN[modelNameIndex];
                var UnSplittedRateds = UnSplittedModel.Replace(ModelName, string.Empty).Split(Hypen);
                var RatedVoltageString = UnSplittedRateds[ratedVoltageIndex];
                var RatedCurrentString = UnSplittedRateds[ratedCurrentIndex];

                return new string[] { Company, ModelName, RatedVoltageString, RatedCurrentString };
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Case-insensitive substring test of the maker field against two string-table entries. A
        /// null argument throws NullReferenceException, which callers inside try blocks turn into
        /// null.
        /// </summary>
        public static bool IsDeviceOfFenleVik(string Company)
        {
            if (Company.ToLower().Contains(StringTable.GetString6()) || Company.ToLower().Contains(StringTable.GetString7()))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// True only for USB with GenesysPlusDC or Genesys, and for RS with GenesysPlusDC. Every
        /// other series and interface pairing gives false.
        /// </summary>
        public static bool IsDeviceHasLanguageChangeCommand(ESeries Series, EInterface Interface)
        {
            //USB
            //GENESYS PLUS DC
            if (Interface == EInterface.USB)
            {
                if (Series == ESeries.GenesysPlusDC || Series == ESeries.Genesys)
                {
                    return true;
                }
            }
            //RS
            //GENESYS PLUS DC
            if (Interface == EInterface.RS)
            {
                if (Series == ESeries.GenesysPlusDC)
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Exact, case-sensitive match of the model prefix against each series' list. The lists are
        /// checked in the order GenesysPlusDC, Genesys, ZPlus, so a model listed in more than one
        /// list takes the first.
        /// </summary>
        private static ESeries ResolveSeriesInModel(string model)
        {
            if (string.IsNullOrEmpty(model) || string.IsNullOrWhiteSpace(model))
            {
                return ESeries.NONE;
            }
            foreach (var genesysplusdc in GenesysPlusDCProduct.AllModels())
            {
                if (genesysplusdc == model)
                {
                    return ESeries.GenesysPlusDC;
                }
            }
            foreach (var genesys in GenesysProduct.AllModels())
            {
                if (genesys == model)
                {
                    return ESeries.Genesys;
                }
            }
            foreach (var zplus in ZPlusProduct.AllModels())
            {
                if (zplus == model)
                {
                    return ESeries.ZPlus;
                }
            }

            return ESeries.NONE;
        }
        /// <summary>
        /// Dispatches on the runtime type of the first device. Each helper returns false when the
        /// second device is a different type. The pattern tests run in order, so a type matching
        /// more than one takes the first branch. Null arguments or an unlisted type give false.
        /// </summary>
        public static bool IsTheSameMultiDrop(IDeviceProp FirstDevice, IDeviceProp SecondDevice)
        {
            if (FirstDevice != null && SecondDevice != null)
            {
                if (FirstDevice is LANDevice LANProp)
                {
                    return IsTheSameLANDevice(LANProp, SecondDevice);
                }
                else if (FirstDevice is RSDevice rSDevice)
                {
                    return IsTheSameRSDevice(rSDevice, SecondDevice);
                }
                else if (FirstDevice is USBDevice uSBDevice)
                {
                    return IsTheSameUSBDevice(uSBDevice, SecondDevice);
                }
                else if (FirstDevice is ModbusDevice modbusDevice)
                {
                    return IsTheSameModbusDevice(modbusDevice, SecondDevice);
                }
                else if (FirstDevice is IEEEDevice iEEEDevice)
                {
                    return IsTheSameIEEEDevice(iEEEDevice, SecondDevice);
                }
                else if (FirstDevice is EtherCATDevice etherCATDevice)
                {
                    return IsTheSameEtherCATDevice(etherCATDevice, SecondDevice);
                }

            }
            return false;
        }
        /// <summary>
        /// LAN identity is the IP value alone. Other properties are ignored.
        /// </summary>
        private static bool IsTheSameLANDevice(LANDevice LANProp, IDeviceProp SecondDevice)
        {
            if (SecondDevice is LANDevice LANProp2)
            {
                if (LANProp.IP == LANProp2.IP)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Serial identity is the COM port. USB below uses the same field.
        /// </summary>
        private static bool IsTheSameRSDevice(RSDevice rsProp, IDeviceProp SecondDevice)
        {
            if (SecondDevice is RSDevice rsProp2)
            {
                if (rsProp.COMPort == rsProp2.COMPort)
                {
                    return true;
                }
            }
            return false;
        }
        private static bool IsTheSameUSBDevice(USBDevice usbProp, IDeviceProp SecondDevice)
        {
            if (SecondDevice is USBDevice usbProp2)
            {
                if (usbProp.COMPort == usbProp2.COMPort)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Modbus identity is the IP value, as for LAN, but a Modbus device never matches a LAN
        /// device.
        /// </summary>
        private static bool IsTheSameModbusDevice(ModbusDevice modbusDevice, IDeviceProp SecondDevice)
        {
            if (SecondDevice is ModbusDevice ModbusDevice)
            {
                if (modbusDevice.IP == ModbusDevice.IP)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// IEEE identity is the Resource value.
        /// </summary>
        private static bool IsTheSameIEEEDevice(IEEEDevice ieeeDevice, IDeviceProp SecondDevice)
        {
            if (SecondDevice is IEEEDevice IEEEDevice)
            {
                if (ieeeDevice.Resource == IEEEDevice.Resource)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// EtherCAT identity is the EtherCATInterface value.
        /// </summary>
        private static bool IsTheSameEtherCATDevice(EtherCATDevice EtherCATProp, IDeviceProp SecondDevice)
        {
            if (SecondDevice is EtherCATDevice EtherCATProp2)
            {
                if (EtherCATProp.EtherCATInterface == EtherCATProp2.EtherCATInterface)
                {
                    return true;
                }
            }
            return false;
        }
    } }
