/*
 * Turns package version numbers into the strings shown to the user. A static table, shared by
 * every instance, maps each listed EPackage to a dictionary from a four-part version string to its
 * display text. GetAvailableVersion passes the offered package's version to Mapper, and
 * GetInstalledVersion passes the version of the related installed package. Versions with no table
 * entry are shown as their own ToString text.
 */
using System;
using System.Collections.Generic;
using PackageManager.Installer.Enums;
using PackageManager.Installer.PackageContainers;

namespace PackageManager.GUI.Services.VersionMapper
{
    internal class DisplayedVersionMapper : IVersionMapper
    {
        private static readonly IDictionary<EPackage, IDictionary<string, string>> VersionTable = new Dictionary<EPackage, IDictionary<string, string>>(){
            {EPackage.IviSharedComponentsExe, new Dictionary<string, string>(){
                    { "1.0.0.0", "1.0.0.0" },
                    { "2.0.0.0", "1.1.0.0" },
                    { "3.0.0.0", "1.1.0.1" },
                    { "4.0.0.0", "1.1.0.2" }
                }
            },{EPackage.NILOVISA, new Dictionary<string, string>(){
                    { "1.0.0.0", "H" },
                    { "2.0.0.0", "I" },
                }
            },
            {EPackage.VN4L_Driver, new Dictionary<string, string>(){
                    { "4.1.3.0", "4.1.3" }
                }
            }
            ,
            {EPackage.EtherCATFile2_008MSI, new Dictionary<string, string>(){
                    { "2.8.0.0", "2.008" }
                }
            },
            {EPackage.EtherCATFile2_012MSI, new Dictionary<string, string>(){
                    { "2.12.0.0", "2.012" }

                }
            },
            {EPackage.EtherCATFile2_016MSI, new Dictionary<string, string>(){
                    { "2.16.0.0", "2.016" }

                }
            },
            {EPackage.EtherCATFile2_017MSI, new Dictionary<string, string>(){
                    { "2.17.0.0", "2.017" }

                }
            },
            {EPackage.EtherCATFile2_018MSI, new Dictionary<string, string>(){
                    { "2.18.0.0", "2.018" }

                }
            },
            {EPackage.IVI_OPTIONS_X00X, new Dictionary<string, string>(){
                    { "1.0.0.0", "C00" }
                }
            },
            {EPackage.IVI_OPTIONS_X01X, new Dictionary<string, string>(){
                    { "1.0.0.0", "1.03" }
                }
            },
            {EPackage.IVI_OPTIONS_X02X, new Dictionary<string, string>(){
                    { "1.0.0.0", "B03" }
                }
            },
            {EPackage.IVI_OPTIONS_IT4000, new Dictionary<string, string>(){
                    { "1.0.0.0", "1.3.0" }
                }
            },
            {EPackage.IVI_OPTIONS_IT7600, new Dictionary<string, string>(){
                    { "1.0.0.0", "2.3.0" }


                }
            },
            {EPackage.UNH_DOCUMENTATIONS, new Dictionary<string, string>(){
                    { "3.0.0.0", "3.0.0" }

                }
            },
            {EPackage.SOCKET_SERVER_DRIVER_X000, new Dictionary<string, string>(){
                    { "1.0.1.0", "1.0.1" }
                }
            },
            {EPackage.SOCKET_SERVER_DRIVER_X01X, new Dictionary<string, string>(){
                    { "1.0.1.0", "1.0.1" }
                }
            },
            {EPackage.UNH_EA_COMMON, new Dictionary<string, string>(){
                    { "3.2.1.0", "3.2.1" }
                }
            },
            {EPackage.UNH_EA_DOCUMENTATIONS, new Dictionary<string, string>(){
                    { "3.2.1.0", "3.2.1" }
                }
            },
            {EPackage.XDPHARAGON_GUI, new Dictionary<string, string>(){
                    { "1.0.0.0", "1.0.0" }
                }
            }};

        public string GetAvailableVersion(IAvailablePackage availablePackage)
        {
            EPackage packageType = availablePackage.Type;
            Version version = availablePackage.Version;
            return Mapper(packageType, version);
        }

        public string GetInstalledVersion(IAvailablePackage availablePackage)
        {
            EPackage packageType = availablePackage.Type;
            // When there is no related package, the null-conditional yields a null version, and
            // Mapper then returns null rather than a string.
            Version version = availablePackage.ReleatedPackage?.Version;
            return Mapper(packageType, version);
        }

        /// <summary>
        /// Returns the table text only when the version is non-null, the package type has an inner
        /// table and that table holds the version's string. Otherwise a null version gives null,
        /// and any other version falls back to its ToString text.
        /// </summary>
        private string Mapper(EPackage packageType, Version version)
        {
            if (version != null && VersionTable.TryGetValue(packageType, out var innerTable) && innerTable.TryGetValue(version.ToString(), out var displayedVersion))
            {
                return displayedVersion;
            }
            if (version == null)
            {
                return null;
            }
            return version.ToString();
        }





    }
}
