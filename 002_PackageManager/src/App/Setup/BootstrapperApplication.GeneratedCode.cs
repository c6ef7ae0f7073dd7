/*
 * Reads the local machine's registry to find out whether a product and its related components are
 * installed, and uses the results to decide which driver and shared-component packages join a set
 * of related packages. InstallRegistryPaths holds key paths and value names taken from the string
 * table. RegistryHelper searches HKLM uninstall subkeys for values that match a name, and reads
 * versions and install locations from them. PackageHelper and PackageVersions compare those
 * readings against available packages and fill the related-package dictionary. XPathHelper reads
 * single values from an XPathNavigator, XmlPackageReader builds package descriptors from them on
 * top of PackageDescriptorBase, and BootstrapperData opens a data file that sits beside the
 * executing assembly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.XPath;
using Microsoft.Win32;
using App.Setup;
using App.Setup.Packages;
using App.Strings;
using PackageManager.Installer.Enums;
using PackageManager.Installer.Helpers;
using PackageManager.Installer.PackageContainers;

namespace App.Setup
{
    /// <summary>
    /// Every field is set by a static initializer the first time the class is touched, mostly from
    /// StringTable. An exception thrown by any initializer surfaces as a
    /// TypeInitializationException on that first use.
    /// </summary>
    static class InstallRegistryPaths
    {
        /// <summary>
        /// Both roots share the same string-table prefix and differ only in the ConfigValues
        /// suffix. GetRemoteLambdaInstallationPath and FindNativeInstallPath both search under
        /// UninstallRootPath.
        /// </summary>
        public static string UninstallRootPath = StringTable.CachedText59() + ConfigValues.SecondValue;
        public static string UninstallRootPathAlt = StringTable.CachedText59() + ConfigValues.FirstValue;

        public static string LambdaKeyPath = StringTable.CachedText60();
        public static string ProductName = StringTable.CachedText61();
        public static string NativeUninstallKeyPath = StringTable.CachedText62();
        /// <summary>
        /// FindInstallLocation searches this tree second. LambdaInstalledPackageSubKeysOf searches
        /// it first, so GetInstalledVersion and GetInstallLocation prefer matches found here.
        /// </summary>
        public static string Wow64UninstallKeyPath = StringTable.CachedText63();


        /// <summary>
        /// FindInstallLocation searches this tree first. For GetInstalledVersion and
        /// GetInstallLocation it is only the fallback, searched when the Wow64 tree yields no
        /// match.
        /// </summary>
        public static string UninstallKeyPath = StringTable.CachedText64();
        public static string InstallLocationValueName = StringTable.CachedText65();

        /// <summary>
        /// GetInstalledVersion compares value names against this exactly and parses the matching
        /// value with the Version constructor.
        /// </summary>
        public static string VersionValueName = StringTable.CachedText66();
        /// <summary>
        /// Comes from the same string-table entry that RegistryHelper passes as the value name when
        /// it matches subkeys by content.
        /// </summary>
        public static string DisplayVersionValueName = StringTable.CachedText67();

        /// <summary>
        /// HasProductKey treats the product as present if either of these two paths opens; the
        /// alternate path is tried only when the first is missing.
        /// </summary>
        public static string ProductKeyPath = StringTable.CachedText68();
        public static string ProductKeyPathAlt = StringTable.CachedText69();

        /// <summary>
        /// HasLegacyKey follows the same either-path rule, and
        /// PackageVersions.GetInstalledDriverVersions reports LegacyVersion when it succeeds.
        /// </summary>
        public static string LegacyKeyPath = StringTable.CachedText70();
        public static string LegacyKeyPathAlt = StringTable.CachedText71();

        /// <summary>
        /// The Program Files folder is joined to the ConfigValues suffix by the same string-table
        /// fragment that FindInstallLocation puts between a key path and a subkey name.
        /// </summary>
        public static string ProgramFilesInstallPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles)+StringTable.CachedText72()+ConfigValues.SecondValue;
        
    }
}
namespace PackageManager.Installer.Helpers
{
    /// <summary>
    /// Registry access helper methods
    /// </summary>
    public static class RegistryHelper
    {
        private const string PublisherValueName = "Publisher";
        private const string DisplayNameValueName = "DisplayName";
        private const string BundleVersionValueName = "BundleVersion";

        static RegistryHelper()
        {
        }

        #region Find Methods        

        /// <summary>
        /// Is Remote Lambda installed with a version newer than the minimum supported one
        /// </summary>
        /// <returns></returns>
        internal static bool IsNewerVersionInstalled()
        {
            // A null version means no matching key or version value was found, and that counts as
            // not newer.
            var version = GetInstalledVersion();
            if (version == null)
                return false;
            // The comparison is strict: with a minimum of 2.0, an installed 2.0 gives false and
            // 2.1 gives true.
            return ValidateRemoteLambdaInstNewerThanBuiltInPaks(version);
        }

        /// <summary>
        /// Get the current installed rlambda version
        /// </summary>
        /// <returns></returns>
        internal static Version GetInstalledVersion()
        {
            var keyName = InstallRegistryPaths.ProductName;
            // Subkeys are matched by substring (exact defaults to false), and the first match in
            // GetSubKeyNames order wins. The Wow64 tree is searched first, and the other uninstall
            // tree only when it yields nothing.
            var matchedKey = LambdaInstalledPackageSubKeysOf(keyName);
            RegistryKey key = null;
            if (matchedKey != null && matchedKey.Any()) key = matchedKey.First();
            else
            {
                matchedKey = BruteForceFindLambdaInstalledPackageSubKeysOf(keyName);
                if (matchedKey != null && matchedKey.Any()) key = matchedKey.First();
            }
            // No matching subkey in either tree means no installed version.
            if (key == null) return null;

            var names = key.GetValueNames();
            foreach (var name in names)
            {
                // Skips the unnamed default value and any blank names before the exact name
                // comparison.
                if (string.IsNullOrEmpty(name) || string.IsNullOrWhiteSpace(name)) continue;
                if (name != InstallRegistryPaths.VersionValueName) continue;

                var value = key.GetValue(name)?.ToString();
                // Only the first value whose name matches is read. A string the Version
                // constructor cannot parse throws out of this method to its caller.
                return value == null ? null : new Version(value);
            }
            return null;
        }

        /// <summary>
        /// Is.Lambda installed.
        /// </summary>
        /// <returns></returns>
        internal static bool LambdaKeyExists()
        {
            var keyName = InstallRegistryPaths.LambdaKeyPath;
            // Only existence is tested: OpenSubKey returns null for a missing key, and any key
            // that opens counts as present.
            if (Registry.LocalMachine.OpenSubKey(keyName) == null)
                return false;
            return true;
        }

        /// <summary>
        /// Finds the install location of the matching installed package.
        /// </summary>
        /// <returns></returns>
        internal static string FindInstallLocation()
        {
            // The plain uninstall tree is scanned before the Wow64 tree, and the first subkey that
            // passes ValidatePackage ends the search.
            var keyName = InstallRegistryPaths.UninstallKeyPath;
            var subkeyNames = Registry.LocalMachine.OpenSubKey(keyName)?.GetSubKeyNames();
            if (subkeyNames != null)
            {
                foreach (var subKeyName in subkeyNames)
                {
                    var skey = Registry.LocalMachine.OpenSubKey(keyName + StringTable.CachedText72() + subKeyName);
                    if (skey != null && ValidatePackage(skey))
                        return skey.GetValue(StringTable.CachedText73())?.ToString();
                }
            }

            // Reached only when the first tree is missing or holds no subkey that passes
            // ValidatePackage.
            var wow64KeyName = InstallRegistryPaths.Wow64UninstallKeyPath;
            subkeyNames = Registry.LocalMachine.OpenSubKey(wow64KeyName)?.GetSubKeyNames();
            if (subkeyNames != null)
            {
                foreach (var subKeyName in subkeyNames)
                {
                    var skey = Registry.LocalMachine.OpenSubKey(wow64KeyName + StringTable.CachedText72() + subKeyName);
                    if (skey != null && ValidatePackage(skey))
                        return skey.GetValue(StringTable.CachedText73())?.ToString();
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the remote Lambda installed path.
        /// </summary>
        /// <returns></returns>
        public static string GetRemoteLambdaInstallationPath()
        {
            // Looks only at the subkey whose name equals ConfigValues.ThirdValue. The result is
            // the first non-empty value whose name starts with ConfigValues.FourthValue, with that
            // subkey name appended.
            var keyName = InstallRegistryPaths.UninstallRootPath;
            var uninstallPakKey = Registry.LocalMachine.OpenSubKey(keyName);
            var subkeyNames = uninstallPakKey?.GetSubKeyNames();
            if (subkeyNames != null)
            {
                foreach (var subKeyName in subkeyNames)
                {
                    if (subKeyName != ConfigValues.ThirdValue) continue;
                    var skey = uninstallPakKey.OpenSubKey(subKeyName);
                    // Subkeys without values are skipped before their value names are enumerated.
                    if (skey == null || skey.ValueCount <= 0) continue;

                    foreach (var valueName in skey.GetValueNames())
                    {
                        if (!valueName.StartsWith(ConfigValues.FourthValue)) continue;

                        var scriptPath = skey.GetValue(valueName).ToString();
                        // An empty value does not end the search; later values with the same
                        // prefix are still tried.
                        if (!string.IsNullOrEmpty(scriptPath)) return scriptPath + subKeyName;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Lambda Installation Path.
        /// </summary>
        /// <returns></returns>
        internal static string FindNativeInstallPath()
        {
            // Gathers at most one path per subkey: the first value whose name starts with
            // ConfigValues.FourthValue. A path is returned only when every subkey that supplied
            // one agrees.
            var paths = new List<string>();
            var uninstallPakKey = Registry.LocalMachine.OpenSubKey(InstallRegistryPaths.UninstallRootPath);
            var subkeyNames = uninstallPakKey?.GetSubKeyNames();
            if (subkeyNames != null)
            {
                foreach (var subKeyName in subkeyNames)
                {
                    var skey = uninstallPakKey.OpenSubKey(subKeyName);
                    if (skey == null || skey.ValueCount <= 0) continue;

                    foreach (var valueName in skey.GetValueNames())
                    {
                        if (!valueName.StartsWith(ConfigValues.FourthValue)) continue;

                        var scriptPath = skey.GetValue(valueName).ToString();
                        // An empty first match stops this subkey's scan without adding anything,
                        // so later prefixed values in the same subkey are ignored.
                        if (string.IsNullOrEmpty(scriptPath)) break;
                        paths.Add(scriptPath);
                        break;
                    }
                }
                var installPath = paths.FirstOrDefault();
                // The comparison is case-sensitive. Paths P and P give P, while P and Q give null.
                // When no subkey supplied a path, the list is empty, FirstOrDefault yields null
                // and All is true, so null is returned.
                var allMatch = paths.All(p => p == installPath);
                if (!allMatch) return null;

                return installPath;
            }
            return null;
        }

        /// <summary>
        /// Gets the lambda installation path.
        /// </summary>
        /// <param name="displayName">The display name.</param>
        /// <returns></returns>
        internal static string GetInstallLocation(string displayName)
        {
            // Uses the same two-tree, first-match search as GetInstalledVersion, but reads the
            // install-location value instead of the version. The match lists are never null, so
            // Any is called directly.
            var matchedKeys = LambdaInstalledPackageSubKeysOf(displayName);
            RegistryKey key = null;
            if (matchedKeys.Any())
                key = matchedKeys.First();
            else
            {
                matchedKeys = BruteForceFindLambdaInstalledPackageSubKeysOf(displayName);
                if (matchedKeys.Any())
                    key = matchedKeys.First();
            }
            if (key == null) return null;
            return key.GetValue(InstallRegistryPaths.InstallLocationValueName)?.ToString();
        }

        /// <summary>
        /// Is the product installed.
        /// </summary>
        /// <returns></returns>
        internal static bool IsProductInstalled()
        {
            // The product counts as installed only when a subkey matching ProductName has a
            // non-empty install location; a matching key without that value gives false.
            return !string.IsNullOrEmpty(GetInstallLocation(InstallRegistryPaths.ProductName));
        }

        /// <summary>
        /// Is any of the product or legacy keys present.
        /// </summary>
        /// <returns></returns>
        internal static bool IsAnyInstalled()
        {
            // Short-circuits, so the legacy keys are not opened when a product key exists.
            return HasProductKey() || HasLegacyKey();
        }

        /// <summary>
        /// Whether one of the product keys exists.
        /// </summary>
        /// <returns></returns>
        internal static bool HasProductKey()
        {
            var key = Registry.LocalMachine.OpenSubKey(InstallRegistryPaths.ProductKeyPath) ??
                Registry.LocalMachine.OpenSubKey(InstallRegistryPaths.ProductKeyPathAlt);
            return key != null;
        }

        /// <summary>
        /// Whether one of the legacy keys exists.
        /// </summary>
        /// <returns></returns>
        internal static bool HasLegacyKey()
        {
            var key = Registry.LocalMachine.OpenSubKey(InstallRegistryPaths.LegacyKeyPath) ??
                Registry.LocalMachine.OpenSubKey(InstallRegistryPaths.LegacyKeyPathAlt);
            return key != null;
        }
        #endregion


        private static bool ValidateRemoteLambdaInstNewerThanBuiltInPaks(Version majorVersion)
        {
            if (majorVersion == null)
                return false;
            // The threshold is PackageVersions.AlternateVersion, reached through AppInfo.
            Version remote_lambda_Inst_min_version = AppInfo.MinimumSupportedVersion;
            return majorVersion > remote_lambda_Inst_min_version;
        }

        /// <summary>
        /// Accepts a key only when both values exist and each equals its expected string exactly.
        /// Checking the value names first keeps GetValue from returning null before ToString is
        /// called on it.
        /// </summary>
        private static bool ValidatePackage(RegistryKey key)
        {
            if (key != null)
            {
                string[] valueNames = key.GetValueNames();
                if (
                    valueNames.Any(name => name == StringTable.CachedText74()) &&
                    valueNames.Any(name => name == StringTable.CachedText67())
                   )
                {
                    if (key.GetValue(StringTable.CachedText74()).ToString() == StringTable.CachedText75()
                        && key.GetValue(StringTable.CachedText67()).ToString() == StringTable.CachedText76()
                       )
                        return true;
                }
            }
            return false;
        }

        #region Registry Key Value Inspection
        /// <summary>
        /// Opens keyName under HKLM and returns every direct subkey whose value named valueName is
        /// non-empty and either equals valueContents (exact) or contains it as a case-sensitive
        /// substring. A missing root gives an empty list, never null. For example, "Foo" matches
        /// "Foo Tools" only when exact is false.
        /// </summary>
        private static IEnumerable<RegistryKey> ByNamedRegistryKey_With_Subkeys_Containing_KeyValue(string keyName, string valueName, string valueContents, bool exact = false)
        {
            List<RegistryKey> matches = new List<RegistryKey>();

            string[] subkeyNames;
            RegistryKey nkey, rkey = Registry.LocalMachine.OpenSubKey(keyName);
            if (rkey != null) subkeyNames = rkey.GetSubKeyNames();
            else return matches;

            if (subkeyNames == null) return matches;

            foreach (var subkeyName in subkeyNames)
            {
                nkey = rkey.OpenSubKey(subkeyName);
                // Subkeys without any values are skipped.
                if (nkey == null || nkey.ValueCount <= 0) continue;

                string matchedVersionValue = null;
                foreach (var subvaluename in nkey.GetValueNames())
                {
                    if (subvaluename != valueName) continue;

                    matchedVersionValue = nkey.GetValue(subvaluename).ToString();

                    // Each subkey is added at most once: the value loop ends as soon as the named
                    // value has been examined, whether or not it matched.
                    if (string.IsNullOrEmpty(matchedVersionValue)) break;
                    if (exact)
                    {
                        if (!matchedVersionValue.Equals(valueContents)) break;
                        matches.Add(nkey);
                        break;
                    }
                    if (!matchedVersionValue.Contains(valueContents)) break;
                    matches.Add(nkey);
                    break;
                }
            }
            return matches;
        }

        private static IEnumerable<RegistryKey> LambdaInstalledPackageSubKeysOf(string contentName, bool exact = false)
        {
            // Searches the Wow64 uninstall tree; the brute-force variant below differs only in
            // searching the plain uninstall tree.
            return ByNamedRegistryKey_With_Subkeys_Containing_KeyValue(InstallRegistryPaths.Wow64UninstallKeyPath, StringTable.CachedText67(), contentName, exact);
        }

        private static IEnumerable<RegistryKey> BruteForceFindLambdaInstalledPackageSubKeysOf(string contentName, bool exact = false)
        {
            return ByNamedRegistryKey_With_Subkeys_Containing_KeyValue(InstallRegistryPaths.UninstallKeyPath, StringTable.CachedText67(), contentName, exact);
        }


        #endregion
    }
}

namespace App.Setup
{
    static class PackageHelper
    {
        static PackageHelper()
        {
        }

        /// <summary>
        /// Requires the lowercased name to contain one string-table fragment, checked without
        /// regard to case. It must also contain one of two further fragments, which are checked
        /// case-sensitively. A null or empty name gives false.
        /// </summary>
        public static bool IsSupportedProductName(string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                if (name.ToLower().Contains(StringTable.CachedText77()))
                {
                    if (name.Contains(StringTable.CachedText78()) || name.Contains(StringTable.CachedText79()))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// On a matching name, every occurrence of one architecture fragment is replaced with the
        /// other so that it matches the running OS. Names that do not match, including null or
        /// empty ones, are returned unchanged.
        /// </summary>
        public static string NormalizeArchitectureName(string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                if (name.ToLower().Contains(StringTable.CachedText77()))
                {
                    if (PackageManager.Installer.Helpers.OSArchitectureResolver.Isx86OS && name.Contains(StringTable.CachedText79()))
                        name = name.Replace(StringTable.CachedText79(), StringTable.CachedText78());
                    if (PackageManager.Installer.Helpers.OSArchitectureResolver.Isx64OS && name.Contains(StringTable.CachedText78()))
                        name = name.Replace(StringTable.CachedText78(), StringTable.CachedText79());
                }
            }
            return name;
        }

        public static void AddUsbDriverPackage(IDictionary<EPackage, IAvailablePackage> available, IDictionary<EPackage, IRelatedPackage> related)
        {
            // The x64 check wins when both flags are set, and no package is chosen when neither is
            // set.
            EPackage? driverPackage = null;
            if (OSArchitectureResolver.Isx64OS)
                driverPackage = EPackage.USBDrivers64MSI;
            else if (OSArchitectureResolver.Isx86OS)
                driverPackage = EPackage.USBDrivers86MSI;

            if (driverPackage.HasValue)
            {
                // The package is added only when it is absent from related and present in
                // available, so repeated calls never add a duplicate key.
                if (!related.ContainsKey(driverPackage.Value))
                {
                    if (available.ContainsKey(driverPackage.Value))
                    {
                        ExeRelatedPackage relatedPackage = new ExeRelatedPackage(driverPackage.Value);
                        related.Add(driverPackage.Value, relatedPackage);
                    }
                }
            }
        }

        public static void AddIviSharedComponentsPackage(IDictionary<EPackage, IAvailablePackage> available, IDictionary<EPackage, IRelatedPackage> related)
        {
            var packageId = EPackage.IviSharedComponentsExe;
            // available must contain this package, because the indexer throws KeyNotFoundException
            // before the later ContainsKey check can run.
            var package = available[packageId];
            var availableVersion = package.Version;
            var installedVersion = PackageManager.Installer.Helpers.RegistryHelper.GetInstalledVersion();
            // Version overloads == as value equality, and a null installed version never equals a
            // non-null available one. When the versions match, the available package is marked
            // installed instead of being added to related.
            if (availableVersion == installedVersion)
            {
                if (package.State == EPackageState.NotInstalled)
                    package.SetPackageState(true);
            }
            else
            {
                // Guards against adding the same key twice when the method runs more than once.
                if (!related.ContainsKey(packageId))
                    if(available.ContainsKey(packageId))
                    {
                        ExeRelatedPackage relatedPackage = new ExeRelatedPackage(packageId);
                        related.Add(packageId, relatedPackage);
                    }
            }
        }
    }

    static class PackageVersions
    {
        /// <summary>
        /// Each supported package id has its own source: a registry reading, a fixed version, or
        /// the highest version implied by driver keys. Any other id gives null.
        /// </summary>
        public static Version GetPackageVersion(EPackage package)
        {
            if (package == EPackage.IviSharedComponentsExe)
                return PackageManager.Installer.Helpers.RegistryHelper.GetInstalledVersion();
            if (package == EPackage.WinPcapPackagesExe)
                return WinPcapVersion;
            if (package == EPackage.USBDrivers86MSI || package == EPackage.USBDrivers64MSI)
                return GetHighestVersion(GetInstalledDriverVersions());
            return null;
        }

        /// <summary>
        /// Returns the largest version by linear scan, so [1.0, 2.0, 1.5] gives 2.0. A null or
        /// empty sequence gives null.
        /// </summary>
        private static Version GetHighestVersion(IEnumerable<Version> versions)
        {
            if (versions != null && versions.Count() > 0)
            {
                var highest = versions.First();
                foreach (var item in versions)
                {
                    if (highest < item)
                        highest = item;
                }
                return highest;
            }
            return null;
        }

        /// <summary>
        /// The versions are inferred from which registry keys exist, not read from them. When both
        /// key sets exist, both constants are listed and GetHighestVersion picks the larger.
        /// </summary>
        private static IEnumerable<Version> GetInstalledDriverVersions()
        {
            List<Version> versions = new List<Version>();
            if (PackageManager.Installer.Helpers.RegistryHelper.HasLegacyKey())
                versions.Add(LegacyVersion);
            if (PackageManager.Installer.Helpers.RegistryHelper.HasProductKey())
                versions.Add(CurrentVersion);
            return versions;
        }

        /// <summary>
        /// These are parsed when the class is first used. A string the Version constructor rejects
        /// makes every member of PackageVersions fail with a TypeInitializationException.
        /// </summary>
        public static Version LegacyVersion = new Version(StringTable.CachedText80());
        public static Version CurrentVersion = new Version(StringTable.CachedText81());
        public static Version WinPcapVersion = new Version(StringTable.CachedText82());
        public static Version AlternateVersion = new Version(StringTable.CachedText83());
    }

    static class AppInfo
    {
        /// <summary>
        /// The Remote Lambda install location value name.
        /// </summary>
        public const string InstallLocationKey = @"InstallLocation";

        public const string CompanyName = "PRIROVEX-Lambda Ltd.";

        /// <summary>
        /// TheRemote Lambda Installation Name.
        /// </summary>
        public const string ProductTitle = "PRIROVEX-Lambda Package Manager";

        /// <summary>
        /// Read from the string table when AppInfo is first used.
        /// </summary>
        public static string PrimaryLabel = StringTable.CachedText4();
        public static string SecondaryLabel = StringTable.CachedText13();
        public static string TertiaryLabel = StringTable.CachedText84();
        public static string DataFolderName = StringTable.CachedText85();
        public static string ConfigFileName = StringTable.CachedText86();

        // The minimum version of Remote Lambda that an installed version must exceed
        public static Version MinimumSupportedVersion = PackageVersions.AlternateVersion;

        public static string ResourcePath = StringTable.CachedText87();

        public static string LogFileName = StringTable.CachedText88();

        public static string HelpFileName = StringTable.CachedText89();

        public static string ReadmeFileName = StringTable.CachedText90();
    }

    /// <summary>
    /// The static constructor fixes the data file's location once per process, next to the
    /// executing assembly.
    /// </summary>
    static class BootstrapperData
    {
        private const string DataFileName = "BootstrapperApplicationData.xml";
        private static DirectoryInfo assemblyDirectory;
        private static FileInfo dataFile;
        private static FileInfo currentDataFile;

        static BootstrapperData()
        {
            // Assembly.Location must be a usable file path, because its directory is the base for
            // the data file name.
            assemblyDirectory = new FileInfo(Assembly.GetExecutingAssembly().Location).Directory;
            dataFile = new FileInfo(Path.Combine(assemblyDirectory.FullName, StringTable.CachedText91()));
            currentDataFile = dataFile;
        }

        /// <summary>
        /// Opens a new read-only FileStream on each call, and the caller must dispose it. A missing
        /// file throws FileNotFoundException at this call, not at type initialization.
        /// </summary>
        public static FileStream OpenDataFile()
        {
            return currentDataFile.OpenRead();
        }
    }
    static class XPathHelper
    {
        public static string SelectValue(XPathNavigator navigator, string path)
        {
            // The caller's path is prefixed with a string-table fragment before selection. Only
            // the first matching node is used, and a missing node gives null, not an empty string.
            XPathNavigator node = navigator.SelectSingleNode(StringTable.CachedText92()+path);
            if (node != null)
                return node.Value;
            return null;
        }

        public static bool? SelectBool(XPathNavigator navigator, string path)
        {
            var value = XPathHelper.SelectValue(navigator, path);
            if (value == null)
                return null;
            // Tri-state: null when the node is absent, true only for an exact case-sensitive match
            // with the string-table value, and false for any other text.
            return value.Equals(StringTable.CachedText93(), StringComparison.InvariantCulture);
        }
    }
}
namespace App.Setup.Packages
{
    /// <summary>
    /// Represents each feature relative to its packages, packages state, and architect.
    /// </summary>
    class XmlPackageReader : PackageDescriptorBase, IFeatureInstallState, IFeatureInfo
    {
        /// <summary>
        /// Whether the package is installed.
        /// </summary>
        private bool isInstalled;

        /// <summary>
        /// Parsed as an integer from the XML during Load.
        /// </summary>
        private int stepCount;

        /// <summary>
        /// Initializes an instance of XmlPackageReader.
        /// </summary>
        /// <param name="navigator">An instance of XPathNavigator</param>
        public XmlPackageReader(XPathNavigator navigator)
        {
            // The constructor fails with an exception if any required element is missing or
            // malformed, so no partly loaded reader is returned.
            this.Load(navigator);
        }

        /// <summary>
        /// Initializes the related package model from the specified XPathNavigator.
        /// </summary>
        /// <param name="navigator">An instance of XPathNavigator</param>
        private void Load(XPathNavigator navigator)
        {
            // A null name is rejected but an empty one is accepted, unlike packageName below,
            // which also rejects empty strings.
            string name = XPathHelper.SelectValue(navigator, StringTable.CachedText173());
            if (name == null)
                throw new Exception(StringTable.CachedText174());

            this.SetName(name);

            string packageName = XPathHelper.SelectValue(navigator, StringTable.CachedText175());
            if (string.IsNullOrEmpty(packageName))
                throw new Exception(StringTable.CachedText176());

            // The name and package id must be set before the feature is resolved, because
            // FeatureCommandAsEFeature reads PackageType() and Key().
            EPackage package = this.ParsePackage(packageName);
            base.SetPackageId(package);

            EFeature feature = PackageResolver.FeatureCommandAsEFeature(PackageType(), Key());
            base.SetFeature(feature);

            string offset = XPathHelper.SelectValue(navigator, StringTable.CachedText177());
            if (offset == null)
                throw new Exception(StringTable.CachedText178());

            // "12" sets a step of 12. Text that is not an integer, or that falls outside the Int32
            // range, is rethrown as the same generic Exception carrying a string-table message.
            try
            {
                this.SetStep(int.Parse(offset));
            }
            catch
            {
                throw new Exception(StringTable.CachedText179());
            }
        }

        /// <summary>
        /// Sets the installed flag, which defaults to false until this is called.
        /// </summary>
        public void SetFlag(bool value)
        {
            this.SetIsInstalled(value);
        }
        public bool IsInstalled() => isInstalled;
        private void SetIsInstalled(bool value) => isInstalled = value;
        public int StepCount() => this.stepCount;
        public void SetStep(int value) => this.stepCount = value;
    }
}
namespace App.Setup
{
    abstract class PackageDescriptorBase : IFeatureInfo
    {
        /// <summary>
        /// Define string constant.
        /// </summary>
        private const string X86Name = "x86";

        /// <summary>
        /// Define string constant.
        /// </summary>
        private const string X64Name = "x64";

        /// <summary>
        /// The feature package.
        /// </summary>
        private EFeature feature;

        /// <summary>
        /// The feature description.
        /// </summary>
        private string name;

        /// <summary>
        /// The feature package.
        /// </summary>
        private IPackage package;

        /// <summary>
        /// The associated product.
        /// </summary>
        private EPackage packageId;

        /// <summary>
        /// Classification works on the enum constant's name. An undefined value has no name and
        /// gives INDEPENDENT. A name containing both fragments gives X86 because that fragment is
        /// checked first.
        /// </summary>
        protected EArchitector GetArchitecture(EFeature feature)
        {
            string featureName = Enum.GetName(typeof(EFeature), feature);
            if (featureName?.Contains(StringTable.CachedText103())==true)
                return EArchitector.X86;
            if (featureName?.Contains(StringTable.CachedText104())==true)
                return EArchitector.X64;
            return EArchitector.INDEPENDENT;
        }

        public static bool IsObsolete(Enum value)
        {
            // Reflects on the field named by the constant's ToString, and reports true when that
            // field carries ObsoleteAttribute; inherited attributes are not considered.
            var attributes = (ObsoleteAttribute[])value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(ObsoleteAttribute), false);
            // If the enum's constant has attribute, it means it's obsolete.
            return attributes != null && attributes.Length > 0;
        }

        /// <summary>
        /// Gets or sets the feature of this object.
        /// </summary>
        public EFeature Feature() => this.feature;

        /// <summary>
        /// Gets or sets the feature of this object.
        /// </summary>
        public void SetFeature(EFeature value) => this.feature = value;

        /// <summary>
        /// Gets or sets the feature description of this object.
        /// </summary>
        public string Key() => this.name;
        public void SetName(string value) => this.name = value;

        /// <summary>
        /// Gets whether the feature is marked obsolete.
        /// </summary>
        public bool IsObsolete() => IsObsolete(this.Feature());
        /// <summary>
        /// Recomputed from the feature's enum name on every call, so it changes whenever SetFeature
        /// does.
        /// </summary>
        public EArchitector Architecture() => this.GetArchitecture(this.Feature());

        /// <summary>
        /// Gets or sets the feature package of this object.
        /// </summary>
        public IPackage PackageInfo() => this.package;
        public void SetPackage(IPackage value) => this.package = value;

        /// <summary>
        /// Gets or sets the associated product of this object.
        /// </summary>
        public EPackage PackageType() => this.packageId;
        public void SetPackageId(EPackage value) => this.packageId = value;

        /// <summary>
        /// Gets the associated product of the given string name.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        protected EPackage ParsePackage(string name) => PackageResolver.PackageNameAsEPackage(name);
    }
}
namespace App.Setup.Packages
{
    /// <summary>
    /// A descriptor built from code arguments rather than XML, carrying a fixed flag that marks the
    /// package as forced.
    /// </summary>
    class BundledPackage : PackageDescriptorBase, IFeatureSelection, IFeatureInfo
    {
        /// <summary>
        /// Whether the package is forced to be installed.
        /// </summary>
        private readonly bool isRequired;

        /// <summary>
        /// Initializes an instance of BundledPackage class.
        /// </summary>
        /// <param name="name">The feature description.</param>
        /// <param name="required">Whether the package is forced to be installed.</param>
        /// <param name="package">The package name.</param>

        public BundledPackage(string name, bool required, EPackage package)
        {
            // The name must be set before the feature is resolved, because
            // FeatureCommandAsEFeature reads it through Key().
            this.SetName(name);
            this.SetFeature(PackageResolver.FeatureCommandAsEFeature(package, Key()));
            this.SetPackageId(package);
            isRequired = required;
        }
        public bool IsRequired() => isRequired;
    }
}
namespace PackageManager.Installer.Extensions
{
    public static class StringExtensions
    {
        public static bool Contains(this string source, string toCheck, StringComparison comp)
        {
            // A null source makes the lifted comparison null >= 0, which is false. "Hello" with
            // "LL" under OrdinalIgnoreCase gives IndexOf 2, so true. An empty toCheck gives
            // IndexOf 0, also true.
            return source?.IndexOf(toCheck, comp) >= 0;
        }
    }
}
