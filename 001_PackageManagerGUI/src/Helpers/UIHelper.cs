/*
 * Translates installer enum values into the fixed English strings the GUI shows: feature names and
 * tooltips for sub-items, group names for packages and items, and per-package display names. Every
 * method returns a private constant or literal from a switch over EFeature, EPackage or EItem, and
 * any value not listed returns null, so callers must cope with null. The two sub-item methods
 * first test the runtime type, reading FeatureType from an MsiSubItem and PackageType from an
 * ExeSubItem, and throw for any other ISubItem or for null. Much of the text is repeated across
 * separate constants, so renaming something shown may need edits in several places.
 */
using PackageManager.Installer.Enums;
using System;
using PackageManager.Installer.Models;
using PackageManager.Installer;

namespace PackageManager.GUI.Helpers
{
  internal static class UIHelper
  {
    #region Const members
    /// <summary>
    /// Group names. One string covers several packages; for example, all five EtherCAT MSI packages
    /// resolve to EtherCAT Files Package in ItemPresentNameResolver. LabViewPackageName is returned
    /// only by ItemNameResolver, because ItemPresentNameResolver gives LabVIEW packages their
    /// driver names instead.
    /// </summary>
    private const string LambdaRemotePackageName = "Virtual Control Panel Package";
    private const string LabViewPackageName = "LabVIEW Drivers Package";
    private const string UserManualPackageName = "User Guide Package";
    private const string EtherCATFilesPackageName = "EtherCAT Files Package";
    private const string USBDriversPackageName = "USB Drivers Package";
    private const string IVIDriversPackageName = "IVI Drivers Package";

    /// <summary>
    /// These driver names serve twice: FeatureNameResolver returns them for the LabVIEW features
    /// and ItemPresentNameResolver returns them for the LabVIEW packages, so a change here alters
    /// both the feature label and the package group name.
    /// </summary>
    private const string GenesysPlusLabVIEWDriversName = "GENESYS+ Driver";
    private const string GenesysIEEELabVIEWDriversName = "GENESYS IEEE-488 (GPIB) Driver";
    private const string GenesysLANLabVIEWDriversName = "GENESYS LAN Driver";
    private const string GenesysSerialLabVIEWDriversName = "GENESYS RS232/485 Driver";
    private const string ZPlusLabVIEWDriversName = "Z+ Driver";

    /// <summary>
    /// GENESYS+ IVI feature labels, split by bitness and into main, documentation and source
    /// features; each has its own EFeature case in FeatureNameResolver.
    /// </summary>
    private const string GenesysPlusIVIDriverx86MainFeatureName = "GENESYS+ IVI Driver (32-bit)";
    private const string GenesysPlusIVIDriverx64MainFeatureName = "GENESYS+ IVI Driver (64-bit)";
    private const string GenesysPlusIVIDriverx86DocFeatureName = "GENESYS+ IVI Documentation (32-bit)";
    private const string GenesysPlusIVIDriverx64DocFeatureName = "GENESYS+ IVI Documentation (64-bit)";
    private const string GenesysPlusIVIDriverx86SourceFeatureName = "GENESYS+ IVI Source for (32-bit)";
    private const string GenesysPlusIVIDriverx64SourceFeatureName = "GENESYS+ IVI Source (64-bit)";

    private const string GenesysIVIDriverx86MainFeatureName = "GENESYS IVI Driver (32-bit)";
    private const string GenesysIVIDriverx64MainFeatureName = "GENESYS IVI Driver (64-bit)";
    private const string GenesysIVIDriverx86DocFeatureName = "GENESYS IVI Documentation (32-bit)";
    private const string GenesysIVIDriverx64DocFeatureName = "GENESYS IVI Documentation (64-bit)";
    private const string GenesysIVIDriverx86SourceFeatureName = "GENESYS IVI Source (32-bit)";
    private const string GenesysIVIDriverx64SourceFeatureName = "GENESYS IVI Source (64-bit)";

    /// <summary>
    /// Z+ has only main and documentation labels, with no bitness or source variants.
    /// </summary>
    private const string ZPlusIVIDriverMainFeatureName = "Z+ IVI Driver";
    private const string ZPlusIVIDriverDocFeatureName = "Z+ IVI Documentation";

    private const string WinPcapDriverDriverName = "WinPcap Driver";
    private const string IVISharedComponentDriverName = "IVI Shared Component Driver";

    /// <summary>
    /// Returned for the VirtualControlPanel feature; the package and the item for the same product
    /// use LambdaRemotePackageName instead.
    /// </summary>
    private const string LambdaRemoteApplicationName = "Virtual Control Panel";
    private const string ESIName = "EtherCAT Slave Information ";
    private const string EtherCATESI2_008Version = "v2.008";
    private const string EtherCATESI2_012Version = "v2.012";
    private const string EtherCATESI2_016Version = "v2.016";
    private const string EtherCATESI2_017Version = "v2.017";
    private const string EtherCATESI2_018Version = "v2.018";
    /// <summary>
    /// Full ESI labels, one per version; FeatureNameResolver returns them for the matching feature,
    /// so EtherCATESIFile2_017 gives EtherCAT Slave Information v2.017.
    /// </summary>
    private const string EtherCATESI2_008FileName = "EtherCAT Slave Information v2.008";
    private const string EtherCATESI2_012FileName = "EtherCAT Slave Information v2.012";
    private const string EtherCATESI2_016FileName = "EtherCAT Slave Information v2.016";
    private const string EtherCATESI2_017FileName = "EtherCAT Slave Information v2.017";
    private const string EtherCATESI2_018FileName = "EtherCAT Slave Information v2.018";

    private const string ApplicationGuideManualName = "Installation and Applications Guide";

    /// <summary>
    /// Labels for the USB features; the same text is repeated in the USB package display constants
    /// further down.
    /// </summary>
    private const string USBCommonDriverx86Name = "USB Driver (32-bit)";
    private const string USBCommonDriverx64Name = "USB Driver (64-bit)";

    /// <summary>
    /// Constants from here down are returned only by GetPackageDisplayName. Several repeat the text
    /// of feature or driver constants above but are declared separately, so the two sets must be
    /// edited together to stay matched.
    /// </summary>
    private const string GuidesPackageDisplayName = "Guides";
    private const string EtherCATFilesPackageDisplayName = "EtherCAT Slave File";

    private const string VirtualControlPanelPackageDisplayName = "Virtual Control Panel";
    private const string IVISharedComponentPackageDisplayName = "IVI Shared Component";

    private const string IVIGenesysPlusx64PackageDisplayName = "GENESYS+ IVI Driver (64-bit)";
    private const string IVIGenesysPlusx86PackageDisplayName = "GENESYS+ IVI Driver (32-bit)";
    private const string IVIGenesysx64PackageDisplayName = "GENESYS IVI Driver (64-bit)";
    private const string IVIGenesysx86PackageDisplayName = "GENESYS IVI Driver (32-bit)";
    private const string IVIZPlusPackageDisplayName = "Z+ IVI Driver";

    /// <summary>
    /// Per-package LabVIEW display names; for the same packages, ItemPresentNameResolver returns
    /// equal text from the separate driver-name constants.
    /// </summary>
    private const string LabViewDriversGenesysPlusPackageDisplayName = "GENESYS+ Driver";
    private const string LabViewDriversGenesysSerialPackageDisplayName = "GENESYS RS232/485 Driver";
    private const string LabViewDriversGenesysIEEEPackageDisplayName = "GENESYS IEEE-488 (GPIB) Driver";
    private const string LabViewDriversGenesysLANPackageDisplayName = "GENESYS LAN Driver";
    private const string LabViewDriversZPlusPackageDisplayName = "Z+ Driver";

    private const string WinpcapPackageDisplayName = "WinPcap Driver";

    private const string USBDriverx86PackageDisplayName = "USB Driver (32-bit)";
    private const string USBDriverx64PackageDisplayName = "USB Driver (64-bit)";
    #endregion

    #region Constructor
    static UIHelper() { }
    #endregion

    #region Functions
    /// <summary>
    /// Returns the label for one sub-item. An MsiSubItem is resolved by its FeatureType; for
    /// example, EFeature.USBCommonDriverx86 yields USB Driver (32-bit). Any ExeSubItem yields null
    /// whatever its package type, and a null argument or any other ISubItem type throws.
    /// </summary>
    public static string FeatureNameResolver(ISubItem subItem)
    {
      // The MSI branch returns on every path, including default, so the ExeSubItem check below
      // runs only for items that are not an MsiSubItem.
      if (subItem is MsiSubItem msiSubItem)
      {
        switch (msiSubItem.FeatureType)
        {
          case EFeature.GenesysPlusLabVIEWDrivers:
            return GenesysPlusLabVIEWDriversName;

          case EFeature.GenesysIEEELabVIEWDrivers:
            return GenesysIEEELabVIEWDriversName;

          case EFeature.GenesysLANLabVIEWDrivers:
            return GenesysLANLabVIEWDriversName;

          case EFeature.GenesysSerialLabVIEWDrivers:
            return GenesysSerialLabVIEWDriversName;

          case EFeature.ZPlusLabVIEWDrivers:
            return ZPlusLabVIEWDriversName;

          case EFeature.EtherCATESIFile2_008:
            return EtherCATESI2_008FileName;

          case EFeature.EtherCATESIFile2_012:
            return EtherCATESI2_012FileName;

          case EFeature.EtherCATESIFile2_016:
            return EtherCATESI2_016FileName;

          case EFeature.EtherCATESIFile2_017:
            return EtherCATESI2_017FileName;

          case EFeature.EtherCATESIFile2_018:
            return EtherCATESI2_018FileName;

          case EFeature.VirtualControlPanel:
            return LambdaRemoteApplicationName;

          case EFeature.InstallApplicationGuide:
            return ApplicationGuideManualName;

          case EFeature.GenesysPlusIVIDriverx64MainFeature:
            return GenesysPlusIVIDriverx64MainFeatureName;

          case EFeature.GenesysPlusIVIDriverx86MainFeature:
            return GenesysPlusIVIDriverx86MainFeatureName;

          case EFeature.GenesysPlusIVIDriverx64DocFeature:
            return GenesysPlusIVIDriverx64DocFeatureName;

          case EFeature.GenesysPlusIVIDriverx86DocFeature:
            return GenesysPlusIVIDriverx86DocFeatureName;

          case EFeature.GenesysPlusIVIDriverx64SourceFeature:
            return GenesysPlusIVIDriverx64SourceFeatureName;

          case EFeature.GenesysPlusIVIDriverx86SourceFeature:
            return GenesysPlusIVIDriverx86SourceFeatureName;

          case EFeature.GenesysIVIDriverx64MainFeature:
            return GenesysIVIDriverx64MainFeatureName;

          case EFeature.GenesysIVIDriverx86MainFeature:
            return GenesysIVIDriverx86MainFeatureName;

          case EFeature.GenesysIVIDriverx64DocFeature:
            return GenesysIVIDriverx64DocFeatureName;

          case EFeature.GenesysIVIDriverx86DocFeature:
            return GenesysIVIDriverx86DocFeatureName;

          case EFeature.GenesysIVIDriverx64SourceFeature:
            return GenesysIVIDriverx64SourceFeatureName;

          case EFeature.GenesysIVIDriverx86SourceFeature:
            return GenesysIVIDriverx86SourceFeatureName;

          case EFeature.ZPlusIVIDriverDocFeature:
            return ZPlusIVIDriverDocFeatureName;

          case EFeature.ZPlusIVIDriverMainFeature:
            return ZPlusIVIDriverMainFeatureName;

          case EFeature.USBCommonDriverx64:
            return USBCommonDriverx64Name;

          case EFeature.USBCommonDriverx86:
            return USBCommonDriverx86Name;

          // Unlisted features yield null here instead of an exception, unlike an unrecognized
          // sub-item type.
          default:
            return null;
        }
      }

      // Both named EXE package types and the default case return null, so no EXE sub-item gets a
      // label from this method.
      if (subItem is ExeSubItem exeSubItem)
      {
        switch (exeSubItem.PackageType)
        {
          case EPackage.WinPcapPackagesExe:
            return null;

          case EPackage.IviSharedComponentsExe:
            return null;

          default:
            return null;
        }
      }

      // Reached for null and for any ISubItem that is neither an MsiSubItem nor an ExeSubItem.
      throw new Exception("Unrecognized SubItem type");
    }

    /// <summary>
    /// Returns the tooltip text for one sub-item, using the same type dispatch as
    /// FeatureNameResolver. The IVI documentation and source features fall through to default and
    /// return null, and every ExeSubItem returns null. An unrecognized sub-item type or null
    /// throws.
    /// </summary>
    public static string GetToolTipMessage(ISubItem subItem)
    {
      if (subItem is MsiSubItem msiSubItem)
      {
        switch (msiSubItem.FeatureType)
        {
          case EFeature.USBCommonDriverx86:
            return "Enables communication between a 32-bit PC and a power source via a USB communication interface";

          case EFeature.USBCommonDriverx64:
            return "Enables communication between a 64-bit PC and a power source via a USB communication interface";

          // The five ESI versions fall through to one shared message, so every version row shows
          // the same tooltip.
          case EFeature.EtherCATESIFile2_008:
          case EFeature.EtherCATESIFile2_012:
          case EFeature.EtherCATESIFile2_016:
          case EFeature.EtherCATESIFile2_017:
          case EFeature.EtherCATESIFile2_018:
            return "An EtherCAT Slave Information file (ESI) is an XML file that contains device information on a power source series. The file provides an EtherCAT Master with the configuration information of Slave devices";

          case EFeature.VirtualControlPanel:
            return "Graphical User Interface (GUI) used to remotely control a power source";

          case EFeature.GenesysPlusLabVIEWDrivers:
            return "Plug-in to program GENESYS+ power sources using the LabVIEW development environment";

          case EFeature.GenesysIEEELabVIEWDrivers:
            return "Plug-in to program GENESYS power sources equipped with an IEEE-488 optional card, using the LabVIEW development environment";

          case EFeature.GenesysLANLabVIEWDrivers:
            return "Plug-in to program GENESYS power sources over LAN interface using the LabVIEW development environment";

          case EFeature.GenesysSerialLabVIEWDrivers:
            return "Plug-in to program GENESYS power sources over an RS-232/485 interface using the LabVIEW development environment";

          case EFeature.ZPlusLabVIEWDrivers:
            return "Plug-in to program Z+ power sources using the LabVIEW development environment";

          // The IVI main-feature texts are identical apart from bitness and series, and each one
          // is a separate literal.
          case EFeature.GenesysPlusIVIDriverx64MainFeature:
            return "Enables communication between a 64-bit PC and a GENESYS+ power source using IVI drivers. IVI drivers abstract away the use of programming languages such as SCPI and GEN by providing a simple, high-level API to remotely control Test & Measurement equipment";

          case EFeature.GenesysPlusIVIDriverx86MainFeature:
            return "Enables communication between a 32-bit PC and a GENESYS+ power source using IVI drivers. IVI drivers abstract away the use of programming languages such as SCPI and GEN by providing a simple, high-level API to remotely control Test & Measurement equipment";

          case EFeature.GenesysIVIDriverx64MainFeature:
            return "Enables communication between a 64-bit PC and a GENESYS power source using IVI drivers. IVI drivers abstract away the use of programming languages such as SCPI and GEN by providing a simple, high-level API to remotely control Test & Measurement equipment";

          case EFeature.GenesysIVIDriverx86MainFeature:
            return "Enables communication between a 32-bit PC and a GENESYS power source using IVI drivers. IVI drivers abstract away the use of programming languages such as SCPI and GEN by providing a simple, high-level API to remotely control Test & Measurement equipment";

          case EFeature.ZPlusIVIDriverMainFeature:
            return "Enables communication between a 64-bit PC and a Z+ power source using IVI drivers. IVI drivers abstract away the use of programming languages such as SCPI and GEN by providing a simple, high-level API to remotely control Test & Measurement equipment";

          case EFeature.InstallApplicationGuide:
            return "A guide that explains how to install and operate the Virtual Control Panel.";

          // Gives the same result as default; listing it changes nothing.
          case EFeature.ZPlusIVIDriverDocFeature:
            return null;

          default:
            return null;
        }
      }

      if (subItem is ExeSubItem exeSubItem)
      {
        switch (exeSubItem.PackageType)
        {
          case EPackage.WinPcapPackagesExe:
            return null;

          case EPackage.IviSharedComponentsExe:
            return null;

          default:
            return null;
        }
      }

      throw new Exception("Unrecognized SubItem type");
    }

    /// <summary>
    /// Maps a package to the name of the group it is listed under. Several packages share a group:
    /// all five IVI MSI packages and IviSharedComponentsExe give IVI Drivers Package, and both USB
    /// MSI packages give USB Drivers Package. Unlisted packages return null.
    /// </summary>
    public static string ItemPresentNameResolver(EPackage packageType)
    {
      switch (packageType)
      {
        case EPackage.EtherCATFile2_008MSI:
        case EPackage.EtherCATFile2_012MSI:
        case EPackage.EtherCATFile2_016MSI:
        case EPackage.EtherCATFile2_017MSI:
        case EPackage.EtherCATFile2_018MSI:
          return EtherCATFilesPackageName;

        case EPackage.GenesysPlusIVIDrivers64Msi:
          return IVIDriversPackageName;

        case EPackage.GenesysPlusIVIDrivers86Msi:
          return IVIDriversPackageName;

        case EPackage.GenesysIVIDrivers64Msi:
          return IVIDriversPackageName;

        case EPackage.GenesysIVIDrivers86Msi:
          return IVIDriversPackageName;

        case EPackage.ZPlusIVIDriversMsi:
          return IVIDriversPackageName;

        case EPackage.IviSharedComponentsExe:
          return IVIDriversPackageName;

        // LabVIEW packages get their individual driver names rather than LabViewPackageName; for
        // example, LabViewZPlusDriverMSI returns Z+ Driver, the same string FeatureNameResolver
        // gives the ZPlusLabVIEWDrivers feature.
        case EPackage.LabViewGenesysIEEEDriverMSI:
          return GenesysIEEELabVIEWDriversName;

        case EPackage.LabViewGenesysLANDriverMSI:
          return GenesysLANLabVIEWDriversName;

        case EPackage.LabViewGenesysSerialDriverMSI:
          return GenesysSerialLabVIEWDriversName;

        case EPackage.LabViewGenesysPlusDriverMSI:
          return GenesysPlusLabVIEWDriversName;

        case EPackage.LabViewZPlusDriverMSI:
          return ZPlusLabVIEWDriversName;

        case EPackage.VirtualControlPanelMsi:
          return LambdaRemotePackageName;

        // The WinPcap EXE is placed in the same group as the Virtual Control Panel MSI.
        case EPackage.WinPcapPackagesExe:
          return LambdaRemotePackageName;

        case EPackage.GuidesMSI:
          return UserManualPackageName;

        case EPackage.USBDrivers86MSI:
          return USBDriversPackageName;

        case EPackage.USBDrivers64MSI:
          return USBDriversPackageName;

        default:
          return null;
      }
    }

    /// <summary>
    /// Maps an item group to its name. For USB, IVI, Virtual Control Panel, Guides and EtherCAT,
    /// the string equals what ItemPresentNameResolver returns for that group's packages.
    /// LabViewDrivers instead returns LabVIEW Drivers Package, which ItemPresentNameResolver never
    /// returns.
    /// </summary>
    public static string ItemNameResolver (EItem itemType)
    {
      switch (itemType)
      {
        case EItem.USBDrivers:
          return USBDriversPackageName;

        case EItem.IVIDrivers:
          return IVIDriversPackageName;

        case EItem.VirtualControlPanel:
          return LambdaRemotePackageName;

        case EItem.LabViewDrivers:
          return LabViewPackageName;

        case EItem.Guides:
          return UserManualPackageName;

        case EItem.EtherCATFiles:
          return EtherCATFilesPackageName;

        // Any other EItem returns null.
        default:
          return null;
      }
    }

    /// <summary>
    /// Returns the name shown for a single package. Unlike FeatureNameResolver, this gives EXE
    /// packages names; for example, WinPcapPackagesExe gives WinPcap Driver. The five EtherCAT MSI
    /// packages share EtherCAT Slave File, while every other listed package has its own string.
    /// </summary>
    public static string GetPackageDisplayName(EPackage packageType)
    {
      switch (packageType)
      {
        case EPackage.GuidesMSI:
          return GuidesPackageDisplayName;

        case EPackage.EtherCATFile2_008MSI:
        case EPackage.EtherCATFile2_012MSI:
        case EPackage.EtherCATFile2_016MSI:
        case EPackage.EtherCATFile2_017MSI:
        case EPackage.EtherCATFile2_018MSI:
          return EtherCATFilesPackageDisplayName;

        case EPackage.VirtualControlPanelMsi:
          return VirtualControlPanelPackageDisplayName;

        case EPackage.IviSharedComponentsExe:
          return IVISharedComponentPackageDisplayName;

        case EPackage.GenesysPlusIVIDrivers64Msi:
          return IVIGenesysPlusx64PackageDisplayName;

        case EPackage.GenesysPlusIVIDrivers86Msi:
          return IVIGenesysPlusx86PackageDisplayName;

        case EPackage.GenesysIVIDrivers64Msi:
          return IVIGenesysx64PackageDisplayName;

        case EPackage.GenesysIVIDrivers86Msi:
          return IVIGenesysx86PackageDisplayName;

        case EPackage.ZPlusIVIDriversMsi:
          return IVIZPlusPackageDisplayName;

        case EPackage.LabViewGenesysIEEEDriverMSI:
          return LabViewDriversGenesysIEEEPackageDisplayName;

        case EPackage.LabViewGenesysLANDriverMSI:
          return LabViewDriversGenesysLANPackageDisplayName;

        case EPackage.LabViewGenesysSerialDriverMSI:
          return LabViewDriversGenesysSerialPackageDisplayName;

        case EPackage.LabViewGenesysPlusDriverMSI:
          return LabViewDriversGenesysPlusPackageDisplayName;

        case EPackage.LabViewZPlusDriverMSI:
          return LabViewDriversZPlusPackageDisplayName;

        case EPackage.WinPcapPackagesExe:
          return WinpcapPackageDisplayName;

        case EPackage.USBDrivers86MSI:
          return USBDriverx86PackageDisplayName;

        case EPackage.USBDrivers64MSI:
          return USBDriverx64PackageDisplayName;

        // Unlisted packages return null.
        default:
          return null;
      }
    }
    #endregion
  }
}
