/*
 * Builds a tree of UI items and sub-items from the packages the detector found, tracks which
 * sub-items are requested, derives the Full, Standard or Custom installation option from those
 * requests, and answers the WiX bootstrapper's planning callbacks. The constructor hooks the
 * engine's plan events. InitializeItems must then run once: it fills FullItems, links sub-items to
 * their owners and dependencies, computes each item's installed state and sets the first option.
 * User and system changes go through SetItemRequested and SetSubItemRequested, which spread
 * requests to dependencies and may recompute the option. SetActionMode must pick a state resolver
 * before planning starts, because every plan handler consults it and results are published through
 * the Planned event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PackageManager.Installer.Detectors;
using PackageManager.Installer.PackageContainers;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System.Resources;
using PackageManager.Installer.Engine;
using PackageManager.Installer.Enums;
using PackageManager.Installer.Models;
using PackageManager.Installer.Events;
using PackageManager.Installer.Extensions;
using PackageManager.Installer.Helpers;
using App.Strings;

namespace App.Setup
{
    using System.Collections.Generic;

    /// <summary>
    /// Implements IPlanner on top of ModelBase, which supplies the engine passed to the constructor
    /// and the IsCompleted and Log members that the plan handlers call. The static package tables
    /// below define which features the Full and Standard options request and which packages
    /// requesting each UI item turns on. The mutable state lives in FullItems, subItemOwners, the
    /// three sub-item lists and plannedPackages.
    /// </summary>
    internal class InstallationPlanner : ModelBase, PackageManager.Installer.Planners.IPlanner, FenleVik.CoreHelpers.BootstrapCore.IConstant
    {
        /// <summary>
        ///     Resolver of the states for the selected action mode.
        /// </summary>
        private IStateResolver stateResolver;

        /// <summary>
        ///     Detector for initializing.
        /// </summary>
        private PackageManager.Installer.Detectors.IDetector detector;

        /// <summary>
        ///     Dictionary of custom installation packages. Global variable.
        /// </summary>
        private IDictionary<EPackage, IPackageDescriptor> fullPackages = new Dictionary<EPackage, IPackageDescriptor>()
        {
            {
                EPackage.WinPcapPackagesExe, new ExePackage(EPackage.WinPcapPackagesExe)
            },

            {
                EPackage.VirtualControlPanelMsi, new Packages.MsiPackage(EPackage.VirtualControlPanelMsi,
                    new List<EFeature>() { EFeature.VirtualControlPanel })
            },

            {
                EPackage.USBDrivers64MSI,
                new Packages.MsiPackage(EPackage.USBDrivers64MSI, new List<EFeature>() { EFeature.USBCommonDriverx64 })
            },

            {
                EPackage.USBDrivers86MSI,
                new Packages.MsiPackage(EPackage.USBDrivers86MSI, new List<EFeature>() { EFeature.USBCommonDriverx86 })
            },

            {
                EPackage.EtherCATFile2_008MSI,
                new Packages.MsiPackage(EPackage.EtherCATFile2_008MSI,
                    new List<EFeature>() { EFeature.EtherCATESIFile2_008, EFeature.EtherCATESIFile2_008ProgramMenuShorcut })
            },

            {
                EPackage.EtherCATFile2_012MSI,
                new Packages.MsiPackage(EPackage.EtherCATFile2_012MSI,
                    new List<EFeature>() { EFeature.EtherCATESIFile2_012, EFeature.EtherCATESIFile2_012ProgramMenuShorcut })
            },

            {
                EPackage.EtherCATFile2_016MSI,
                new Packages.MsiPackage(EPackage.EtherCATFile2_016MSI,
                    new List<EFeature>() { EFeature.EtherCATESIFile2_016, EFeature.EtherCATESIFile2_016ProgramMenuShorcut })
            },

            {
                EPackage.EtherCATFile2_017MSI,
                new Packages.MsiPackage(EPackage.EtherCATFile2_017MSI,
                    new List<EFeature>() { EFeature.EtherCATESIFile2_017, EFeature.EtherCATESIFile2_017ProgramMenuShorcut })
            },

            {
                EPackage.EtherCATFile2_018MSI,
                new Packages.MsiPackage(EPackage.EtherCATFile2_018MSI,
                    new List<EFeature>() { EFeature.EtherCATESIFile2_018, EFeature.EtherCATESIFile2_018ProgramMenuShorcut })
            },

            {
                EPackage.LabViewGenesysIEEEDriverMSI,
                new Packages.MsiPackage(EPackage.LabViewGenesysIEEEDriverMSI,
                    new List<EFeature>() { EFeature.GenesysIEEELabVIEWDrivers })
            },

            {
                EPackage.LabViewGenesysLANDriverMSI,
                new Packages.MsiPackage(EPackage.LabViewGenesysLANDriverMSI,
                    new List<EFeature>() { EFeature.GenesysLANLabVIEWDrivers })
            },

            {
                EPackage.LabViewGenesysSerialDriverMSI,
                new Packages.MsiPackage(EPackage.LabViewGenesysSerialDriverMSI,
                    new List<EFeature>() { EFeature.GenesysSerialLabVIEWDrivers })
            },

            {
                EPackage.LabViewGenesysPlusDriverMSI,
                new Packages.MsiPackage(EPackage.LabViewGenesysPlusDriverMSI,
                    new List<EFeature>() { EFeature.GenesysPlusLabVIEWDrivers })
            },

            {
                EPackage.LabViewZPlusDriverMSI,
                new Packages.MsiPackage(EPackage.LabViewZPlusDriverMSI, new List<EFeature>() { EFeature.ZPlusLabVIEWDrivers })
            },

            {
                EPackage.IviSharedComponentsExe, new ExePackage(EPackage.IviSharedComponentsExe)
            },

            {
                EPackage.GenesysPlusIVIDrivers64Msi,
                new Packages.MsiPackage(EPackage.GenesysPlusIVIDrivers64Msi,
                    new List<EFeature>()
                    {
                        EFeature.GenesysPlusIVIDriverx64MainFeature, EFeature.GenesysPlusIVIDriverx64DocFeature, EFeature.GenesysPlusIVIDriverx64SourceFeature
                    })
            },

            {
                EPackage.GenesysPlusIVIDrivers86Msi,
                new Packages.MsiPackage(EPackage.GenesysPlusIVIDrivers86Msi,
                    new List<EFeature>()
                    {
                        EFeature.GenesysPlusIVIDriverx86MainFeature, EFeature.GenesysPlusIVIDriverx86DocFeature, EFeature.GenesysPlusIVIDriverx86SourceFeature
                    })
            },

            {
                EPackage.GenesysIVIDrivers64Msi,
                new Packages.MsiPackage(EPackage.GenesysIVIDrivers64Msi,
                    new List<EFeature>()
                    {
                        EFeature.GenesysIVIDriverx64MainFeature, EFeature.GenesysIVIDriverx64DocFeature, EFeature.GenesysIVIDriverx64SourceFeature
                    })
            },

            {
                EPackage.GenesysIVIDrivers86Msi,
                new Packages.MsiPackage(EPackage.GenesysIVIDrivers86Msi,
                    new List<EFeature>()
                    {
                        EFeature.GenesysIVIDriverx86MainFeature, EFeature.GenesysIVIDriverx86DocFeature, EFeature.GenesysIVIDriverx86SourceFeature
                    })
            },

            {
                EPackage.ZPlusIVIDriversMsi,
                new Packages.MsiPackage(EPackage.ZPlusIVIDriversMsi, new List<EFeature>() { EFeature.ZPlusIVIDriverDocFeature, EFeature.ZPlusIVIDriverMainFeature })
            },

            {
                EPackage.GuidesMSI, new Packages.MsiPackage(EPackage.GuidesMSI, new List<EFeature>() { EFeature.InstallApplicationGuide })
            }
        };

        /// <summary>
        ///     Dictionary of standard installation packages. Global variable.
        /// </summary>
        private IDictionary<EPackage, IPackageDescriptor> standardPackages = new Dictionary<EPackage, IPackageDescriptor>()
        {
            {
                EPackage.WinPcapPackagesExe, new ExePackage(EPackage.WinPcapPackagesExe)
            },

            {
                EPackage.VirtualControlPanelMsi, new Packages.MsiPackage(EPackage.VirtualControlPanelMsi,
                    new List<EFeature>() { EFeature.VirtualControlPanel })
            },

            {
                EPackage.USBDrivers64MSI,
                new Packages.MsiPackage(EPackage.USBDrivers64MSI, new List<EFeature>() { EFeature.USBCommonDriverx64 })
            },

            {
                EPackage.USBDrivers86MSI,
                new Packages.MsiPackage(EPackage.USBDrivers86MSI, new List<EFeature>() { EFeature.USBCommonDriverx86 })
            },

            {
                EPackage.GuidesMSI, new Packages.MsiPackage(EPackage.GuidesMSI, new List<EFeature>() { EFeature.InstallApplicationGuide })
            }
        };

        /// <summary>
        ///     Dictionary of custom installation items, except an item that must be installed. Global variable.
        /// </summary>
             private IDictionary<EItem, IEnumerable<IPackageDescriptor>> customItemPackages = new Dictionary<EItem, IEnumerable<IPackageDescriptor>>()
        {
            {
                EItem.VirtualControlPanel, new List<IPackageDescriptor>()
                                               {
                                                   new Packages.MsiPackage(EPackage.VirtualControlPanelMsi, new List<EFeature>() { EFeature.VirtualControlPanel })
                                               }
            },

            {
                EItem.EtherCATFiles, new List<IPackageDescriptor>()
                                         {
                                             new Packages.MsiPackage(
                                                 EPackage.EtherCATFile2_008MSI,
                                                 new List<EFeature>() { EFeature.EtherCATESIFile2_008, EFeature.EtherCATESIFile2_008ProgramMenuShorcut }),

                                             new Packages.MsiPackage(
                                                 EPackage.EtherCATFile2_012MSI,
                                                 new List<EFeature>() { EFeature.EtherCATESIFile2_012, EFeature.EtherCATESIFile2_012ProgramMenuShorcut }),

                                             new Packages.MsiPackage(
                                                 EPackage.EtherCATFile2_016MSI,
                                                 new List<EFeature>() { EFeature.EtherCATESIFile2_016, EFeature.EtherCATESIFile2_016ProgramMenuShorcut }),

                                             new Packages.MsiPackage(
                                                 EPackage.EtherCATFile2_017MSI,
                                                 new List<EFeature>() { EFeature.EtherCATESIFile2_017, EFeature.EtherCATESIFile2_017ProgramMenuShorcut }),

                                             new Packages.MsiPackage(
                                                 EPackage.EtherCATFile2_018MSI,
                                                 new List<EFeature>() { EFeature.EtherCATESIFile2_018, EFeature.EtherCATESIFile2_018ProgramMenuShorcut })
                                         }
            },

            {
                EItem.IVIDrivers, new List<IPackageDescriptor>()
                                      {
                                          new Packages.MsiPackage(
                                              EPackage.GenesysPlusIVIDrivers64Msi, new List<EFeature>() { EFeature.GenesysPlusIVIDriverx64MainFeature }),
                                          new Packages.MsiPackage(
                                              EPackage.GenesysPlusIVIDrivers86Msi, new List<EFeature>() { EFeature.GenesysPlusIVIDriverx86MainFeature }),
                                          new Packages.MsiPackage(EPackage.ZPlusIVIDriversMsi, new List<EFeature>() { EFeature.ZPlusIVIDriverMainFeature })
                                      }
            },

            {
                EItem.USBDrivers, new List<IPackageDescriptor>()
                                      {
                                          new Packages.MsiPackage(EPackage.USBDrivers64MSI, new List<EFeature>() { EFeature.USBCommonDriverx64 }),

                                          new Packages.MsiPackage(EPackage.USBDrivers86MSI, new List<EFeature>() { EFeature.USBCommonDriverx86 })
                                      }
            },

            {
                EItem.LabViewDrivers, new List<IPackageDescriptor>()
                                          {
                                              new Packages.MsiPackage(
                                                  EPackage.LabViewGenesysPlusDriverMSI,
                                                  new List<EFeature>() { EFeature.GenesysPlusLabVIEWDrivers })
                                          }
            },

            {
                EItem.Guides, new List<IPackageDescriptor>()
                                  {
                                      new Packages.MsiPackage(EPackage.GuidesMSI, new List<EFeature>() { EFeature.InstallApplicationGuide })
                                  }
            }
        };

        /// <summary>
        ///     Dictionary of UI item. Global variable.
        /// </summary>
        private IDictionary<EItem, IItem> fullItems;

        /// <summary>
        /// Backing field for Option. It changes through ApplyOption, which also raises the change
        /// event, or through the direct assignment in InitializeItems, which raises nothing.
        /// </summary>
        private EInstallationOption option;
        /// <summary>
        /// Read by OnPlanMsiFeature: a desktop shortcut feature is planned Local when this is true
        /// and Absent when it is false, whatever the sub-items say.
        /// </summary>
        private bool installDesktopShortcut;
        /// <summary>
        /// Same role as installDesktopShortcut, but for features whose id contains the program menu
        /// label.
        /// </summary>
        private bool installProgramMenuShortcut;
        /// <summary>
        /// Guards subscribe and unsubscribe of installationOptionChanged through the explicit
        /// IPlanner event accessors.
        /// </summary>
        private object installationOptionChangedLock = new object();
        /// <summary>
        /// Private backing delegate for IPlanner.InstallationOptionChangedEvent;
        /// OnInstallationOptionChanged raises it.
        /// </summary>
        private event InstallationOptionChangedEventHandler installationOptionChanged;

        /// <summary>
        /// Guards subscribe and unsubscribe of the planned delegate through the explicit
        /// IPlanner.PlannedEvent accessors.
        /// </summary>
        private object plannedLock = new object();
        /// <summary>
        /// Raised by OnPlanned, either with a failure from OnPlanBegin or with the results from
        /// OnPlanComplete.
        /// </summary>
        private event PlannedEventHandler planned;

        /// <summary>
        ///     State of standard installation availability.
        /// </summary>
        private bool IsStandardEnabled => this.detector.State == EState.None || this.detector.State == EState.LowerInstalled || this.detector.State == EState.HigherInstalled;

        /// <summary>
        /// The engine must be a BootstrapperHost, because BindPlanningEvents casts it with 'as' and
        /// then calls GetApplication on the result.
        /// </summary>
        public InstallationPlanner(IBAModel engine, PackageManager.Installer.Detectors.IDetector detector)
                                                                                         : base(engine)
        {
            // Kept for the whole lifetime of the planner: installed-state detection, the
            // IsStandardEnabled check and package lookup during planning all read it.
            this.detector = detector;
            // Plan handlers are attached before the dictionaries below exist, but they only touch
            // those dictionaries once the engine starts planning.
            this.BindPlanningEvents(engine);
            // Starts empty. InitializeItems adds one entry per created sub-item, mapping it to the
            // UI item that holds it. SetSubItemRequested, UpdateDependencies and the plan handlers
            // rely on it.
            this.subItemOwners = new Dictionary<ISubItem, IItem>();
            // Starts empty and is filled only by OnPlanPackageComplete, one entry per package type
            // that the engine plans.
            this.plannedPackages = new Dictionary<EPackage, IPlannedPackage>();
        }

        /// <summary>
        ///     UI items that represent each containers.
        /// </summary>
        public IDictionary<EItem, IItem> FullItems
        {
            get
            {
                return this.fullItems;
            }

            // Assigned only at the end of InitializeItems, so FullItems is null until then.
            // GetSubItems, RequestInstallationOption and SetSubItemRequested all read
            // FullItems.Values and need it set.
            private set
            {
                this.fullItems = value;
            }
        }

        /// <summary>
        ///     Current installation option.
        /// </summary>
        public EInstallationOption Option
        {
            get
            {
                return this.option;
            }

            // Private, so callers change the option only through RequestInstallationOption or
            // through recomputation after a sub-item request changes.
            private set
            {
                this.option = value;
            }
        }

        /// <summary>
        ///     Planned packages resulted from planning.
        /// </summary>
        public IDictionary<EPackage, IPlannedPackage> PlannedPackages
        {
            get
            {
                // Returns the live dictionary rather than a copy; the same instance is passed to
                // Planned subscribers in OnPlanComplete.
                return this.plannedPackages;
            }
        }

        /// <summary>
        /// Set by callers before planning; OnPlanMsiFeature reads it when the engine asks about a
        /// desktop shortcut feature.
        /// </summary>
        public bool InstallDesktopShortcut
        {
            get
            {
                return this.installDesktopShortcut;
            }

            set
            {
                this.installDesktopShortcut = value;
            }
        }

        /// <summary>
        /// Set by callers before planning; OnPlanMsiFeature reads it for program menu shortcut
        /// features.
        /// </summary>
        public bool InstallProgramMenuShortcut
        {
            get
            {
                return this.installProgramMenuShortcut;
            }

            set
            {
                this.installProgramMenuShortcut = value;
            }
        }

        /// <summary>
        ///     Dictionary of planned installed packages. Global variable.
        /// </summary>
        private IDictionary<EPackage, IPlannedPackage> plannedPackages;

        /// <summary>
        ///     Dictionary of SubItem and Item referenced by retrieving UI item from SubItem.
        /// </summary>
        private IDictionary<ISubItem, IItem> subItemOwners;

        /// <summary>
        ///     List of SubItems for minimun installation.
        /// </summary>
        private IEnumerable<ISubItem> standardSubItems;

        /// <summary>
        ///     List of SubItems that can be selected.
        /// </summary>
        private IEnumerable<ISubItem> selectableSubItems;

        /// <summary>
        ///     List of SubItems for full installation.
        /// </summary>
        private IEnumerable<ISubItem> fullSubItems;

        /// <summary>
        /// Builds the sub-item for one feature of an MSI package. Its values come from the
        /// feature's key, feature enum and installed flag, the package's id, support flag and type,
        /// whether RepairSupport classes the feature as an application feature, and whether the
        /// package's related package already carries this same feature.
        /// </summary>
        private MsiSubItem CreateMsiSubItem(Packages.IPackageFeatureMap package, IFeatureInstallState item)
        {
            return new MsiSubItem(item.Key(), package.Id, RepairSupport.IsApplicationFeature(item.Feature()), package.IsSupported, item.IsInstalled(), this.HasRelatedFeature(package.ReleatedPackage, item.Feature()), package.Type, item.Feature());
        }

        /// <summary>
        /// An EXE package has no features, so one sub-item stands for the whole package and its id
        /// is passed as both the sub-item id and the package reference.
        /// </summary>
        private ExeSubItem CreateExeSubItem(Packages.IExePackage package)
        {
            EPackageState state = package.State;

            // The requested flag is true for Installed, NewerInstalled and ShouldUpgraded, so an
            // EXE that is already present in any version starts out requested. NotInstalled and
            // every other state give false.
            bool requested = state == EPackageState.Installed || state == EPackageState.NewerInstalled || state == EPackageState.ShouldUpgraded;

            // The third argument is always false for EXE sub-items. The related flag here is only
            // whether a related package exists, with no feature check.
            return new ExeSubItem(package.Id, package.Id, false, package.IsSupported, requested, package.ReleatedPackage != null, package.Type);
        }

        /// <summary>
        /// Returns true only when a related package exists and either is an MSI related package
        /// listing this exact feature, or is an EXE related package, where no feature check
        /// applies. Null or any other type gives false.
        /// </summary>
        private bool HasRelatedFeature(IRelatedPackage package, EFeature feature)
        {
            if (package != null)
            {
                if (package is Packages.MsiRelatedPackage)
                {
                    return ((Packages.MsiRelatedPackage)package).Features().Any(x => x.Feature() == feature);
                }
                else if (package is Packages.ExeRelatedPackage)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        ///     Initialize UI items.
        /// </summary>
        private Dictionary<EItem, IItem> CreateItems()
        {
            // Creates exactly six items, one for every EItem value that InitializeItems can route
            // packages to. InitializeItems throws KeyNotFoundException if RepairSupport.ToEItem
            // returns any other non-None value.
            var uiItems = new Dictionary<EItem, IItem>();

            uiItems.Add(EItem.VirtualControlPanel, new InstallItem(EItem.VirtualControlPanel));
            uiItems.Add(EItem.USBDrivers, new InstallItem(EItem.USBDrivers));
            uiItems.Add(EItem.IVIDrivers, new InstallItem(EItem.IVIDrivers));
            uiItems.Add(EItem.LabViewDrivers, new InstallItem(EItem.LabViewDrivers));
            uiItems.Add(EItem.Guides, new InstallItem(EItem.Guides));
            uiItems.Add(EItem.EtherCATFiles, new InstallItem(EItem.EtherCATFiles));

            // Each item reports its request changes back to this planner, so toggling an item in
            // the UI ends in SetItemRequested. Every value is an InstallItem, so the cast always
            // succeeds.
            foreach (var item in uiItems.Values)
            {
                ( item as InstallItem ).AddItemEventHandler(new ItemEventHandler(this.OnItemRequestChanged));
            }

            return uiItems;
        }

        /// <summary>
        ///     Event after domain state event.
        /// </summary>
        private void OnItemRequestChanged(object sender, StateHolder e)
        {
            // The sender is expected to be the item that raised the event; the new requested flag
            // comes from the StateHolder.
            var changedItem = sender as IItem;

            // SetItemRequested returns at once when the flag already matches, so an item echoing
            // its own state causes no extra work.
            this.SetItemRequested(changedItem, e.GetState());
        }

        /// <summary>
        ///     Initialize informations of item container per packages to UI items.
        /// </summary>
        private void InitializeSubItemLists()
        {
            // Collects the sub-items that the standardPackages table names, looking each one up in
            // FullItems, so it has to run after FullItems is assigned.
            var dependsOnLastItems = new List<ISubItem>();

            foreach (var pd in this.standardPackages)
            {
                dependsOnLastItems.AddRange(this.GetSubItems(pd.Value));
            }

            this.standardSubItems = dependsOnLastItems;

            // The same lookup over fullPackages, which contains every standardPackages entry plus
            // the optional packages.
            var fullItems = new List<ISubItem>();

            foreach (var pd in this.fullPackages)
            {
                fullItems.AddRange(this.GetSubItems(pd.Value));
            }

            this.fullSubItems = fullItems;
            // Where is deferred, so IsNotStandard runs again against standardSubItems each time
            // selectableSubItems is enumerated, for example inside ComputeOption.
            this.selectableSubItems = this.fullSubItems.Where(this.IsNotStandard);
        }

        /// <summary>
        ///     Matching between SubItem and E/D condition.
        /// </summary>
        private static void ResolveDependencies(IEnumerable<IItem> uiItems)
        {
            // For each MSI sub-item, asks RepairSupport which package features its feature depends
            // on and stores the matching sub-items as its Dependencies. Dependencies may sit in
            // other UI items, so every item and sub-item must already exist.
            for (int i1 = 0; i1 < uiItems.Count(); i1++)
            {
                var uiItem = uiItems.ElementAt(i1);

                for (int i2 = 0; i2 < uiItem.SubItems.Count(); i2++)
                {
                    var subItem = uiItem.SubItems.ElementAt(i2);
                    IEnumerable<IPackageRef> versusItems = null;

                    if (subItem is MsiSubItem)
                    {
                        // EXE sub-items skip this lookup. versusItems stays null for them, and
                        // FindDependencies then returns an empty list.
                        versusItems = RepairSupport.GetDependantFeatures(( subItem as MsiSubItem ).FeatureType);
                    }
                    else if (!( subItem is ExeSubItem ))
                    {
                        // Only MSI and EXE sub-items are valid here; any other sub-item type stops
                        // initialization with an exception.
                        throw new Exception(StringTable.CachedText96());
                    }

                    var dependencies = FindDependencies(uiItems, versusItems);

                    // FindDependencies always returns a list, so every sub-item gets a
                    // Dependencies collection, which is empty when nothing is found.
                    // UpdateDependencies and its related-dependency scan need this.
                    if (dependencies != null)
                    {
                        ( subItem as BaseSubItem ).Dependencies = dependencies;
                    }
                }
            }
        }

        /// <summary>
        /// Turns package references into sub-items. An MSI reference gives one sub-item per feature
        /// it lists, and an EXE reference gives the single sub-item of that package. A null or
        /// empty input gives an empty list. Example: one MSI reference listing two features yields
        /// two sub-items, in feature order.
        /// </summary>
        private static IEnumerable<ISubItem> FindDependencies(IEnumerable<IItem> uiItems, IEnumerable<IPackageRef> versusItems)
        {
            var dependencies = new List<ISubItem>();

            if (versusItems != null && versusItems.Any())
            {
                foreach (var vi in versusItems)
                {
                    if (vi.ContainerType == EContainerType.MSI)
                    {
                        var msi = vi as Packages.MsiPackage2;

                        foreach (var feature in msi.GetFeatures)
                        {
                            var sub = FindMsiSubItem(uiItems, msi.Package, feature);

                            if (sub != null)
                            {
                                dependencies.Add(sub);
                            }
                            else
                            {
                                // A dependency that no sub-item represents, for example because
                                // that package was not among the available packages, throws rather
                                // than being silently dropped.
                                throw new Exception(StringTable.CachedText97());
                            }
                        }
                    }
                    else if (vi.ContainerType == EContainerType.EXE)
                    {
                        var sub = FindExeSubItem(uiItems, vi.Package);

                        if (sub != null)
                        {
                            dependencies.Add(sub);
                        }
                        else
                        {
                            throw new Exception(StringTable.CachedText97());
                        }
                    }
                    else
                    {
                        // References whose container type is neither MSI nor EXE throw a separate
                        // error.
                        throw new Exception(StringTable.CachedText98());
                    }
                }
            }

            return dependencies;
        }

        /// <summary>
        /// Linear scan through every item's sub-items. It returns the first EXE sub-item whose
        /// PackageType equals the given package, or null when none matches.
        /// </summary>
        private static ISubItem FindExeSubItem(IEnumerable<IItem> uiItems, EPackage container)
        {
            for (int i1 = 0; i1 < uiItems.Count(); i1++)
            {
                var uiItem = uiItems.ElementAt(i1);

                for (int i2 = 0; i2 < uiItem.SubItems.Count(); i2++)
                {
                    var subItem = uiItem.SubItems.ElementAt(i2);

                    if ( ( subItem as ExeSubItem ) != null)
                    {
                        var exeItem = subItem as ExeSubItem;

                        if (exeItem.PackageType == container)
                        {
                            return subItem;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Like FindExeSubItem, but an MSI sub-item matches only when both its package and its
        /// feature are equal. The same feature enum in another package does not match.
        /// </summary>
        private static ISubItem FindMsiSubItem(IEnumerable<IItem> uiItems, EPackage package, EFeature feature)
        {
            for (int i1 = 0; i1 < uiItems.Count(); i1++)
            {
                var uiItem = uiItems.ElementAt(i1);

                for (int i2 = 0; i2 < uiItem.SubItems.Count(); i2++)
                {
                    var subItem = uiItem.SubItems.ElementAt(i2);
                    var msiItem = subItem as MsiSubItem;

                    if (msiItem != null)
                    {
                        if (msiItem.PackageType == package && msiItem.FeatureType == feature)
                        {
                            return subItem;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Called after a sub-item's flag has changed. Requesting it turns on every dependency.
        /// Unrequesting it turns a dependency off only when no other requested sub-item still lists
        /// that dependency. Example: if A and B both depend on D and A is cleared while B stays
        /// requested, D stays requested. If B is also unrequested, D is cleared.
        /// </summary>
        private void UpdateDependencies(ISubItem subItem)
        {
            bool requested = subItem.Requested;

            if (requested)
            {
                // Dependencies are assigned directly rather than through SetSubItemRequested, so
                // the support check and option recomputation of that method are not applied to
                // them here.
                foreach (var dependency in ( subItem as BaseSubItem ).Dependencies)
                {
                    // Since requested is true in this branch, this is true only for dependencies
                    // that are not yet requested.
                    if (dependency.Requested != requested)
                    {
                        dependency.Requested = true;
                    }
                }
            }
            else
            {
                foreach (var dependency in ( subItem as BaseSubItem ).Dependencies)
                {
                    if (dependency.Requested)
                    {
                        var releatedDependency = false;

                        // Scans every registered sub-item. The one just cleared is no longer
                        // Requested, so it cannot keep its own dependency alive.
                        foreach (var releatedSub in this.subItemOwners.Keys)
                        {
                            if (releatedSub.Requested && ( releatedSub as BaseSubItem ).Dependencies.Contains(dependency))
                            {
                                releatedDependency = true;
                                break;
                            }
                        }

                        dependency.Requested = releatedDependency;
                    }
                }
            }
        }

        /// <summary>
        /// Attached only to MSI sub-items in InitializeItems. A change the system requests follows
        /// the same path as a user change, including dependency updates and option recomputation.
        /// </summary>
        private void OnSystemRequestSubItemState(object sender, SystemRequestSubItemStateEventArgs e)
        {
            var sub = (ISubItem)sender;
            this.SetSubItemRequested(sub, e.Requested);
        }

        /// <summary>
        ///     Setting the state of SubItem.
        /// </summary>
        /// <param name="subItem">SubItem</param>
        /// <param name="requested">Whether it is installation to request or not</param>
        private void SetSubItemRequested(ISubItem subItem, bool requested)
        {
            // Unsupported sub-items can never change, so requests for them, including those from
            // RequestPackage, are ignored.
            if (!subItem.IsSupported)
            {
                return;
            }

            // A request that matches the current flag is a no-op. This also stops the option from
            // being recomputed needlessly.
            if (subItem.Requested == requested)
            {
                return;
            }

            var prev = subItem.Requested;
            subItem.Requested = requested;

            if (prev != requested)
            {
                this.UpdateDependencies(subItem);
            }

            // The sub-item must have been registered in InitializeItems; an unknown one makes this
            // indexer throw KeyNotFoundException.
            var uiItem = this.subItemOwners[subItem];
            uiItem.Requested = uiItem.Requested;

            // Recomputes the option only when the detector state is not None, LowerInstalled or
            // HigherInstalled. Otherwise the option stays at whatever was last set.
            if (this.ShouldComputeOption())
            {
                var computedOption = this.ComputeOption(this.FullItems.Values);
                this.ApplyOption(computedOption);
            }
        }

        /// <summary>
        ///     Setting the state of item container.
        /// </summary>
        /// <param name="item">Item container</param>
        private void RequestPackage(IPackageDescriptor item)
        {
            // Requests every sub-item that the descriptor names. Unsupported sub-items and those
            // already requested are skipped inside SetSubItemRequested.
            foreach (var subItem in this.GetSubItems(item))
            {
                this.SetSubItemRequested(subItem, true);
            }
        }

        /// <summary>
        /// Maps a package descriptor to the sub-items that already exist in FullItems. An MSI
        /// descriptor gives one lookup per listed feature, and an EXE descriptor gives a single
        /// lookup. A descriptor of neither runtime type gives an empty list.
        /// </summary>
        private IEnumerable<ISubItem> GetSubItems(IPackageDescriptor item)
        {
            IList<ISubItem> subList = new List<ISubItem>();

            if (item.ContainerType == EContainerType.MSI)
            {
                var msiItem = item as Packages.MsiPackage;

                if (msiItem != null)
                {
                    foreach (var feature in msiItem.Features)
                    {
                        var sub = FindMsiSubItem(this.FullItems.Values, item.Package, feature);
                        subList.Add(sub);
                    }
                }
            }
            else if (item.ContainerType == EContainerType.EXE)
            {
                if (item is ExePackage)
                {
                    var sub = FindExeSubItem(this.FullItems.Values, item.Package);
                    subList.Add(sub);
                }
            }

            return subList;
        }

        /// <summary>
        /// Requesting an item turns on only the packages and features that customItemPackages lists
        /// for it, which can be fewer than the item holds. For IVIDrivers only the main features of
        /// three packages are requested. Clearing an item clears every sub-item it owns.
        /// </summary>
        private void SetItemRequested(IItem item, bool requested)
        {
            if (item.Requested == requested)
            {
                return;
            }

            var uiItem = item.ItemType;

            if (requested)
            {
                // Each of the six items from CreateItems has an entry in customItemPackages, so
                // this lookup finds a list for any item built there.
                foreach (var container in this.customItemPackages[uiItem])
                {
                    this.RequestPackage(container);
                }
            }
            else
            {
                foreach (var subItem in item.SubItems)
                {
                    this.SetSubItemRequested(subItem, false);
                }
            }

            // The item's own flag is written after its sub-items have been updated.
            item.Requested = requested;
        }

        /// <summary>
        /// True exactly when IsStandardEnabled is false, that is, when the detector state is
        /// something other than None, LowerInstalled or HigherInstalled.
        /// </summary>
        private bool ShouldComputeOption()
        {
            return !this.IsStandardEnabled;
        }

        /// <summary>
        /// Sets the option and raises the change event every time, even when the value is the same
        /// as before.
        /// </summary>
        private void ApplyOption(EInstallationOption computedOption)
        {
            this.Option = computedOption;

            this.OnInstallationOptionChanged(this.Option);
        }

        /// <summary>
        /// Only sub-items that are Userable and supported count. Full wins when all full sub-items
        /// are requested; an empty set also counts as all. Standard needs every standard sub-item
        /// requested and no selectable sub-item that is not installed requested. Example: all
        /// standard on plus one not-installed optional feature on gives Custom. If that optional
        /// feature is already installed, the result is still Standard.
        /// </summary>
        private EInstallationOption ComputeOption(IEnumerable<IItem> uiItems)
        {
            if (this.fullSubItems.Where(x => x.Userable && x.IsSupported)
                .All(x => x.Requested))
            {
                return EInstallationOption.Full;
            }
            else if (this.standardSubItems.Where(x => x.Userable && x.IsSupported)
                         .All(x => x.Requested) && !this.selectableSubItems.Where(x => x.Userable && x.IsSupported)
                                                         .Where(x => !x.Installed)
                                                         .Any(x => x.Requested))
            {
                return EInstallationOption.Standard;
            }

            return EInstallationOption.Custom;
        }

        /// <summary>
        ///     Reveal the state after installation.
        /// </summary>
        private void ResetNotInstalled(IEnumerable<IItem> uiItems)
        {
            // Clears the request on every sub-item that is not yet installed and leaves installed
            // ones as they are. RequestInstallationOption calls it first so that the chosen Full
            // or Standard set replaces earlier custom picks instead of adding to them.
            foreach (var uiItem in uiItems)
            {
                foreach (var subItem in uiItem.SubItems)
                {
                    if (!subItem.Installed)
                    {
                        this.SetSubItemRequested(subItem, false);
                    }
                }
            }
        }

        /// <summary>
        ///     Event Handler called after planning each packages.
        /// </summary>
        private void OnPlanPackageComplete(object sender, PlanPackageCompleteEventArgs e)
        {
            // Records the engine's planned action under the package's type. Dictionary.Add throws
            // if the same package type is recorded twice.
            var pkg = this.FindAvailablePackage(e.PackageId);

            this.plannedPackages.Add(pkg.Type, new PlannedPackage(pkg, this.ToPlanningAction(e.Execute)));
        }

        /// <summary>
        /// Collapses the engine's action states into planner actions: Install and AdminInstall
        /// become Install, the two upgrade kinds and Patch become Upgrade, and unknown values fall
        /// back to None.
        /// </summary>
        private EPlanningAction ToPlanningAction(ActionState state)
        {
            switch (state)
            {
                case ActionState.None:
                    return EPlanningAction.None;

                case ActionState.Uninstall:
                    return EPlanningAction.Uninstall;

                case ActionState.Install:
                case ActionState.AdminInstall:
                    return EPlanningAction.Install;

                case ActionState.MinorUpgrade:
                case ActionState.MajorUpgrade:
                case ActionState.Patch:
                    return EPlanningAction.Upgrade;

                case ActionState.Modify:
                    return EPlanningAction.Modify;

                case ActionState.Repair:
                    return EPlanningAction.Repair;

                default:
                    return EPlanningAction.None;
            }
        }

        /// <summary>
        ///     ItemInstalledState
        /// </summary>
        private EItemInstalledState GetItemInstalledState(IDetector detector, EItem ui)
        {
            // Combines the detector's family states into one installed state per UI item. Any case
            // that leaves the value null, such as EItem.None or a USB item on an OS that is
            // neither x64 nor x86, ends up as ToRemove.
            EItemInstalledState? installedState = null;

            switch (ui)
            {
                case EItem.VirtualControlPanel:
                    installedState = this.GetPackageInstalledState(detector, EPackage.VirtualControlPanelMsi);
                    break;

                case EItem.LabViewDrivers:
                    installedState = this.GetPackagesInstalledState(
                        detector,
                        new List<EPackage>()
                        {
                            EPackage.LabViewGenesysIEEEDriverMSI, EPackage.LabViewGenesysLANDriverMSI, EPackage.LabViewGenesysSerialDriverMSI,
                            EPackage.LabViewGenesysPlusDriverMSI, EPackage.LabViewZPlusDriverMSI
                        });
                    break;

                case EItem.USBDrivers:

                    EPackage? usbPackage = null;

                    // Only the package that matches the OS architecture is checked; the other
                    // architecture's USB package plays no part.
                    if (OSArchitectureResolver.Isx64OS)
                    {
                        usbPackage = EPackage.USBDrivers64MSI;
                    }
                    else if (OSArchitectureResolver.Isx86OS)
                    {
                        usbPackage = EPackage.USBDrivers86MSI;
                    }


                    if (usbPackage != null)
                    {
                        installedState = this.GetPackageInstalledState(detector, (EPackage)usbPackage);
                    }

                    break;

                case EItem.IVIDrivers:

                    // The IVI item depends on four packages: the shared components, the ZPlus
                    // driver and the two architecture-specific driver MSIs chosen below.
                    var sharedComponentState = detector.GetFamilyState(EPackage.IviSharedComponentsExe);
                    var zplusDriverState = detector.GetFamilyState(EPackage.ZPlusIVIDriversMsi);

                    EPackage? iviPackage = null;
                    EPackage? drvPackage = null;

                    if (OSArchitectureResolver.Isx64OS)
                    {
                        iviPackage = EPackage.GenesysPlusIVIDrivers64Msi;
                        drvPackage = EPackage.GenesysIVIDrivers64Msi;
                    }
                    else if (OSArchitectureResolver.Isx86OS)
                    {
                        iviPackage = EPackage.GenesysPlusIVIDrivers86Msi;
                        drvPackage = EPackage.GenesysIVIDrivers86Msi;
                    }

                    EPackageState? iviState = null;
                    EPackageState? drivState = null;

                    if (drvPackage != null)
                    {
                        drivState = detector.GetFamilyState((EPackage)drvPackage);
                    }

                    if (iviPackage != null)
                    {
                        iviState = detector.GetFamilyState((EPackage)iviPackage);
                    }

                    // Installed only when all four states are Installed. On an OS that is neither
                    // x64 nor x86 the two architecture states stay null, so this branch cannot
                    // match.
                    if (sharedComponentState == EPackageState.Installed && zplusDriverState == EPackageState.Installed)
                    {
                        if (iviState == EPackageState.Installed && drivState == EPackageState.Installed)
                        {
                            installedState = EItemInstalledState.Installed;
                            break;
                        }
                    }

                    // Otherwise the shared components must be present, as Installed or
                    // ShouldUpgraded, together with at least one other present package. Example:
                    // shared Installed, the x64 driver Installed, everything else NotInstalled
                    // gives PartiallyInstalled. Any ShouldUpgraded among the four gives
                    // ShouldUpgraded instead.
                    if (this.IsPresent(sharedComponentState))
                    {
                        if (this.IsPresent(zplusDriverState) || iviState != null && this.IsPresent((EPackageState)iviState) || drivState != null && this.IsPresent((EPackageState)drivState))
                        {

                            if (sharedComponentState == EPackageState.ShouldUpgraded || iviState == EPackageState.ShouldUpgraded
                                                                                     || drivState == EPackageState.ShouldUpgraded || zplusDriverState == EPackageState.ShouldUpgraded)
                            {
                                installedState = EItemInstalledState.ShouldUpgraded;
                                break;
                            }

                            installedState = EItemInstalledState.PartiallyInstalled;
                            break;
                        }
                    }

                    // Reached when the shared components are absent or no other package is
                    // present, even if some driver MSIs are installed.
                    installedState = EItemInstalledState.NotInstalled;
                    break;

                case EItem.EtherCATFiles:
                    installedState = this.GetPackagesInstalledState(
                        detector,
                        new List<EPackage>()
                        {
                            EPackage.EtherCATFile2_008MSI, EPackage.EtherCATFile2_012MSI, EPackage.EtherCATFile2_016MSI, EPackage.EtherCATFile2_017MSI,
                            EPackage.EtherCATFile2_018MSI
                        });
                    break;

                case EItem.Guides:
                    installedState = this.GetPackageInstalledState(detector, EPackage.GuidesMSI);
                    break;

                case EItem.None:
                default:
                    break;
            }

            // The null fallback turns every undecided case into ToRemove.
            return installedState ?? EItemInstalledState.ToRemove;
        }

        /// <summary>
        /// Treats a package as present when it is Installed or ShouldUpgraded; any other state
        /// counts as absent.
        /// </summary>
        private bool IsPresent(EPackageState state)
        {
            return state == EPackageState.Installed || state == EPackageState.ShouldUpgraded;
        }

        /// <summary>
        /// Maps four detector states directly. Any other state, for example NewerInstalled, returns
        /// null so that callers can treat it as undecided.
        /// </summary>
        private EItemInstalledState? GetPackageInstalledState(IDetector detector, EPackage package)
        {
            var state = detector.GetFamilyState(package);

            if (state == EPackageState.Installed)
            {
                return EItemInstalledState.Installed;
            }
            else if (state == EPackageState.ShouldUpgraded)
            {
                return EItemInstalledState.ShouldUpgraded;
            }
            else if (state == EPackageState.NotInstalled)
            {
                return EItemInstalledState.NotInstalled;
            }
            else if (state == EPackageState.NotAvailable)
            {
                return EItemInstalledState.ToRemove;
            }

            return null;
        }

        /// <summary>
        /// Checks run in order: all Installed, then any ShouldUpgraded, all ToRemove, all
        /// NotInstalled, and finally any Installed, which gives PartiallyInstalled. A null entry
        /// breaks every "all" test. Example: Installed, NotInstalled and null gives
        /// PartiallyInstalled. NotInstalled and ToRemove matches nothing and returns null, which
        /// the caller turns into ToRemove.
        /// </summary>
        private EItemInstalledState? GetPackagesInstalledState(IDetector detector, IEnumerable<EPackage> packages)
        {
            var eachStates = new List<EItemInstalledState?>();

            foreach (var package in packages)
            {
                eachStates.Add(this.GetPackageInstalledState(detector, package));
            }

            if (eachStates.All(x => x == EItemInstalledState.Installed))
            {
                return EItemInstalledState.Installed;
            }
            else if (eachStates.Any(x => x == EItemInstalledState.ShouldUpgraded))
            {
                return EItemInstalledState.ShouldUpgraded;
            }
            else if (eachStates.All(x => x == EItemInstalledState.ToRemove))
            {
                return EItemInstalledState.ToRemove;
            }
            else if (eachStates.All(x => x == EItemInstalledState.NotInstalled))
            {
                return EItemInstalledState.NotInstalled;
            }
            else if (eachStates.Any(x => x == EItemInstalledState.Installed))
            {
                return EItemInstalledState.PartiallyInstalled;
            }

            return null;
        }

        /// <summary>
        /// Matches the engine's package id against the detector's available packages using ordinal
        /// comparison. Single throws when there is no match or more than one.
        /// </summary>
        private IAvailablePackage FindAvailablePackage(string packageId)
        {
            return this.detector.AvailablePackagesDict.Values.Where(x => packageId.Equals(x.Id, StringComparison.Ordinal))
                       .Single();
        }

        /// <summary>
        /// Decides by an ordinal substring test on the feature id. OnPlanMsiFeature checks this
        /// before the program menu test, so an id containing both labels is handled as a desktop
        /// shortcut.
        /// </summary>
        private bool IsDesktopShortcutFeature(string element)
        {
            return element.Contains(AppInfo.SecondaryLabel, StringComparison.Ordinal);
        }

        /// <summary>
        /// The same kind of substring test, using the primary label.
        /// </summary>
        private bool IsProgramMenuShortcutFeature(string element)
        {
            return element.Contains(AppInfo.PrimaryLabel, StringComparison.Ordinal);
        }

        /// <summary>
        ///     Request of checking the state of an installation item because of an installation option change.
        /// </summary>
        /// <param name="option">Installation option to change</param>
        public void RequestInstallationOption(EInstallationOption option)
        {
            // Only Full and Standard have a package set to apply. None, Default and Custom leave
            // every request as it is and only set the option.
            IDictionary<EPackage, IPackageDescriptor> tobeDict = null;

            switch (option)
            {
                case EInstallationOption.None:
                case EInstallationOption.Default:
                    break;

                case EInstallationOption.Full:
                    tobeDict = this.fullPackages;
                    break;

                case EInstallationOption.Standard:
                    tobeDict = this.standardPackages;
                    break;

                case EInstallationOption.Custom:
                default:
                    break;
            }

            if (tobeDict != null)
            {
                // Both tables are non-empty, so for Full and Standard this always resets the
                // not-installed sub-items and then requests the whole set.
                if (tobeDict.Count() > 0)
                {
                    this.ResetNotInstalled(this.FullItems.Values);

                    foreach (var pd in tobeDict)
                    {
                        // Each request may recompute the option and raise the change event along
                        // the way. The final ApplyOption below overrides those interim values with
                        // the option that was asked for.
                        this.RequestPackage(pd.Value);
                    }
                }
            }

            this.ApplyOption(option);
        }

        /// <summary>
        ///     Select a mode of changing state.
        /// </summary>
        /// <param name="mode">Mode to select</param>
        public void SetActionMode(EActionMode mode)
        {
            // Must be called before the engine starts planning, because OnPlanBegin,
            // OnPlanPackageBegin, OnPlanMsiFeature and OnPlanComplete all call into the chosen
            // resolver. None and unknown modes set it to null.
            switch (mode)
            {
                case EActionMode.Install:
                    this.stateResolver = new InstallPolicy();
                    break;

                case EActionMode.Modify:
                    this.stateResolver = new ModifyPolicy();
                    break;

                case EActionMode.Repair:
                    this.stateResolver = new Packages.RepairPlan();
                    break;

                case EActionMode.Upgrade:
                    this.stateResolver = new Packages.UpgradePlan();
                    break;

                case EActionMode.Uninstall:
                    this.stateResolver = new Packages.UninstallPlan();
                    break;

                case EActionMode.None:
                default:
                    this.stateResolver = null;
                    break;
            }
        }

        /// <summary>
        ///     UI item generation matching availablePackage.
        /// </summary>
        public void InitializeItems(IEnumerable<IAvailablePackage> availablePackages)
        {
            // Expects an empty planner. It creates the six items, turns each MSI feature or EXE
            // package into a sub-item, then resolves dependencies, computes installed states,
            // publishes FullItems, builds the sub-item lists and picks the starting option, in
            // that order.
            var uiItems = this.CreateItems();

            foreach (var pkg in availablePackages)
            {
                var uiItemType = RepairSupport.ToEItem(pkg.Type);

                // Packages that RepairSupport does not map to any UI item are ignored and get no
                // sub-item.
                if (uiItemType == EItem.None)
                {
                    continue;
                }

                // Throws KeyNotFoundException for any mapped item that CreateItems did not create.
                var targetUiItem = uiItems[uiItemType];

                if (pkg.ContainerType == EContainerType.MSI)
                {
                    // An MSI package must be an MsiPackage3, which supplies the feature map. Any
                    // other MSI type falls through to the exception below.
                    var msiPkg = pkg as Packages.MsiPackage3;

                    if (msiPkg != null)
                    {
                        // One sub-item per feature in the package's feature map, each registered
                        // with its owner and subscribed to system request changes.
                        foreach (EFeature feature in msiPkg.FeatureMap().Keys)
                        {
                            var sub = this.CreateMsiSubItem(msiPkg, msiPkg.FeatureMap()[feature]);

                            targetUiItem.AddSubItem(sub);
                            this.subItemOwners.Add(sub, targetUiItem);

                            sub.SystemRequestSubItemStateEvent += new SystemRequestSubItemStateEventHandler(this.OnSystemRequestSubItemState);
                        }
                        continue;
                    }
                }
                else if (pkg.ContainerType == EContainerType.EXE)
                {
                    // An EXE package must be a Packages.ExePackage. Its sub-item is registered
                    // with its owner but gets no system request subscription.
                    var exePkg = pkg as Packages.ExePackage;

                    if (exePkg != null)
                    {
                        var sub = this.CreateExeSubItem(exePkg);

                        targetUiItem.AddSubItem(sub);
                        this.subItemOwners.Add(sub, targetUiItem);
                        continue;
                    }
                }

                // Reached only by packages whose container type or runtime type did not match one
                // of the two branches above.
                throw new Exception(StringTable.CachedText98());
            }

            // Runs only after every sub-item exists, because a dependency can belong to a
            // different UI item.
            ResolveDependencies(uiItems.Values);

            foreach (var state in uiItems)
            {
                state.Value.ItemInstalledState = this.GetItemInstalledState(this.detector, state.Key);
            }

            // FullItems has to be assigned before InitializeSubItemLists, which finds its
            // sub-items by searching FullItems.
            this.FullItems = uiItems;
            this.InitializeSubItemLists();

            // When the detector state is None, LowerInstalled or HigherInstalled, the option
            // starts as Custom with no event and no change to requests. Otherwise the Standard set
            // is applied, which clears not-installed requests, requests the standard packages and
            // raises the change event.
            if (this.IsStandardEnabled)
            {
                this.Option = EInstallationOption.Custom;
            }
            else
            {
                this.RequestInstallationOption(EInstallationOption.Standard);
            }
        }

        /// <summary>
        ///     Bind with the planning event.
        /// </summary>
        private void BindPlanningEvents(IBAModel engine)
        {
            // For each package, the WiX engine raises PlanBegin once, then PlanPackageBegin,
            // PlanMsiFeature for each feature and PlanPackageComplete, and finally PlanComplete.
            // These handlers cover that whole sequence.
            var bundleEngine = engine as BootstrapperHost;

            bundleEngine.GetApplication()
                        .PlanPackageComplete += new EventHandler<PlanPackageCompleteEventArgs>(this.OnPlanPackageComplete);

            bundleEngine.GetApplication()
                        .PlanBegin += new EventHandler<PlanBeginEventArgs>(this.OnPlanBegin);

            bundleEngine.GetApplication()
                        .PlanPackageBegin += new EventHandler<PlanPackageBeginEventArgs>(this.OnPlanPackageBegin);

            bundleEngine.GetApplication()
                        .PlanMsiFeature += new EventHandler<PlanMsiFeatureEventArgs>(this.OnPlanMsiFeature);
            
            bundleEngine.GetApplication()
                        .PlanComplete += new EventHandler<PlanCompleteEventArgs>(this.OnPlanComplete);
        }

        /// <summary>
        /// Explicit implementation, so subscribers reach this event only through the IPlanner
        /// interface. Add and remove are serialized by their own lock.
        /// </summary>
        event InstallationOptionChangedEventHandler PackageManager.Installer.Planners.IPlanner.InstallationOptionChangedEvent
        {
            add
            {
                lock (this.installationOptionChangedLock)
                {
                    this.installationOptionChanged += value;
                }
            }

            remove
            {
                lock (this.installationOptionChangedLock)
                {
                    this.installationOptionChanged -= value;
                }
            }
        }

        public virtual void OnInstallationOptionChanged(EInstallationOption computedOption)
        {
            // Copies the delegate to a local first so that an unsubscribe on another thread
            // between the null check and the call cannot leave a null delegate to invoke.
            var handler = this.installationOptionChanged;

            if (handler != null)
            {
                handler(new InstallationOptionChangedEventArgs(computedOption));
            }
        }

        /// <summary>
        /// Explicit IPlanner event with its own lock, separate from the option event's lock.
        /// </summary>
        event PlannedEventHandler PackageManager.Installer.Planners.IPlanner.PlannedEvent
        {
            add
            {
                lock (this.plannedLock)
                {
                    this.planned += value;
                }
            }

            remove
            {
                lock (this.plannedLock)
                {
                    this.planned -= value;
                }
            }
        }

        public virtual void OnPlanned(PlannedEventArgs e)
        {
            // The same local-copy pattern as OnInstallationOptionChanged.
            var handler = this.planned;
            if (handler != null)
            {
                handler(e);
            }
        }

        /// <summary>
        ///     Required feature action.
        /// </summary>
        private void OnPlanMsiFeature(object sender, PlanMsiFeatureEventArgs e)
        {
            // When the base model reports it is completed, the engine's planning is cancelled from
            // this callback.
            if (base.IsCompleted())
            {
                e.Result = Result.Cancel;
                return;
            }

            var featureId = e.FeatureId;

            // Shortcut features are decided only by the two shortcut flags, never by sub-item
            // requests or the state resolver.
            if (this.IsDesktopShortcutFeature(featureId))
            {
                if (this.InstallDesktopShortcut)
                {
                    e.State = FeatureState.Local;
                }
                else
                {
                    e.State = FeatureState.Absent;
                }
            }
            else if (this.IsProgramMenuShortcutFeature(featureId))
            {
                if (this.InstallProgramMenuShortcut)
                {
                    e.State = FeatureState.Local;
                }
                else
                {
                    e.State = FeatureState.Absent;
                }
            }
            else
            {
                // Any other feature must match exactly one registered sub-item by feature id and
                // owning package id, both compared ordinally. SingleOrDefault returns null for no
                // match and throws for more than one.
                var matchingSubItem = this.subItemOwners.Keys.Where(x => x.Id.Equals(featureId, StringComparison.Ordinal) && x.RefPackageId.Equals(e.PackageId, StringComparison.Ordinal))
                                          .SingleOrDefault();

                // A feature that no sub-item represents sets the engine result to Abort.
                if (matchingSubItem == null)
                {
                    e.Result = Result.Abort;
                }

                // The resolver chosen in SetActionMode turns the sub-item into the feature state,
                // for example whether it is installed locally or left absent.
                e.State = this.stateResolver.ResolveFeatureState(matchingSubItem);
            }
        }

        /// <summary>
        ///     Called at the end of the planning, send information instead of bundle engine.
        /// </summary>
        private void OnPlanComplete(object sender, PlanCompleteEventArgs e)
        {
            // Once the model is completed, planning results are not published.
            if (base.IsCompleted())
            {
                return;
            }

            // Reports success with the resolver's action mode and the live PlannedPackages
            // dictionary that OnPlanPackageComplete filled.
            this.OnPlanned(new PlannedEventArgs(true, this.stateResolver.ActionMode, this.PlannedPackages));
        }

        private bool IsNotStandard(ISubItem sub)
        {
            // Containment uses the sub-items' equality, so it matches only the sub-item entries
            // that InitializeSubItemLists collected for the standard set.
            return !this.standardSubItems.Contains(sub);
        }

        /// <summary>
        ///     Called when starting to plan a package.
        /// </summary>
        private void OnPlanPackageBegin(object sender, PlanPackageBeginEventArgs e)
        {
            if (base.IsCompleted())
            {
                e.Result = Result.Cancel;
                return;
            }

            // Throws if the engine's package id does not match exactly one available package.
            var devicePkg = this.FindAvailablePackage(e.PackageId);

            // Unsupported packages are always planned Absent, and the resolver is never consulted
            // for them.
            if (!devicePkg.IsSupported)
            {
                e.State = RequestState.Absent;
                return;
            }

            // Passes every registered sub-item, so the resolver can judge the package from the
            // requests made on its features.
            e.State = this.stateResolver.ResolveRequestState(this.subItemOwners.Keys, devicePkg);
        }

        /// <summary>
        ///     Called when starting to plan.
        /// </summary>
        private void OnPlanBegin(object sender, PlanBeginEventArgs e)
        {
            if (base.IsCompleted())
            {
                e.Result = Result.Cancel;
                return;
            }

            // Writes one log line per sub-item, giving its id and whether it is currently
            // requested, before any plan decision is taken.
            foreach (var sub in this.subItemOwners.Keys)
            {
                base.Log(StringTable.CachedText99() + sub.Id + StringTable.CachedText100() + ( sub.Requested ? StringTable.CachedText102() : StringTable.CachedText101() ));
            }

            // If the resolver refuses the current requests, the whole plan aborts and subscribers
            // receive a failed Planned event with no package dictionary.
            if (!this.stateResolver.CanProceed(this.subItemOwners.Keys))
            {
                e.Result = Result.Abort;
                this.OnPlanned(new PlannedEventArgs(false, this.stateResolver.ActionMode, null));
            }
        }
    }
}
