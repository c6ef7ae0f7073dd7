/*
 * Tests the setup bundle's planner, executor and silent operators without a real installer engine.
 * Bundle writes an XML file describing every MSI package and its features to a temp folder and
 * reads it back through the setup code's own package and feature readers, producing a stub
 * detector state. Planner connects an InstallationPlanner to that state through a Burn subclass
 * whose helpers raise engine events by hand. Each test then changes selections, action modes or
 * engine events and checks the requested states, planned request states or progress that come
 * back. Package names and feature commands are read by reflection from PackageResolver's string
 * constants, so the XML follows the resolver without listing names here.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Xml.XPath;
using App.Setup;
using App.Setup.Packages;
using App.Strings;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using PackageManager.Installer.Arguments;
using PackageManager.Installer.Bundles;
using PackageManager.Installer.Detectors;
using PackageManager.Installer.Engine;
using PackageManager.Installer.Enums;
using PackageManager.Installer.Events;
using PackageManager.Installer.Executors;
using PackageManager.Installer.Models;
using PackageManager.Installer.PackageContainers;
using PackageManager.Installer.Planners;
using PackageManager.Installer.Silent;
using PackageManager.Installer.Status;
using Xunit;

namespace VirtualControlPanel.Tests
{
    public class PackageManagerTests
    {
        // The engine's side: Burn hands the application its events; here the test raises them.
        private class Burn : BootstrapperApplication
        {
            /// <summary>
            /// Run does nothing; the tests call the helpers below instead of letting an engine run.
            /// </summary>
            protected override void Run() { }
            public RequestState PlanPackage(string id)
            {
                // The request starts at None; the planner's PlanPackageBegin handler writes its
                // choice into e.State, which is returned to the test.
                var e = new PlanPackageBeginEventArgs(id, RequestState.None);
                OnPlanPackageBegin(e);
                return e.State;
            }
            /// <summary>
            /// Starts execution with a package count of 1.
            /// </summary>
            public void ExecuteBegin() => OnExecuteBegin(new ExecuteBeginEventArgs(1));
            public Result ExecuteProgress(int package, int overall)
            {
                // Raises the package and overall percentages; the returned Result is whatever the
                // executor's handler set, Cancel once the executor is marked complete.
                var e = new ExecuteProgressEventArgs("package", package, overall);
                OnExecuteProgress(e);
                return e.Result;
            }
        }

        // What detection leaves: the bundle's packages and the installed bundle's state.
        private class Detected : IDetector
        {
            public IDictionary<EPackage, IAvailablePackage> AvailablePackagesDict { get; } = new Dictionary<EPackage, IAvailablePackage>();
            public IDictionary<EPackage, IRelatedPackage> InstalledObsoletePackagesDict { get; } = new Dictionary<EPackage, IRelatedPackage>();
            public EState State { get; set; } = EState.NotPresented;
            /// <summary>
            /// GetFamilyState answers NotAvailable for a package missing from the dictionary,
            /// whereas GetPackageState throws KeyNotFoundException for it.
            /// </summary>
            public EPackageState GetFamilyState(EPackage p) => AvailablePackagesDict.TryGetValue(p, out var a) ? a.State : EPackageState.NotAvailable;
            public EPackageState GetPackageState(EPackage p) => AvailablePackagesDict[p].State;
            public bool IsIVISharedComponentInstalled() => false;
            public bool IsWinpcapInstalled() => false;
            public bool HasOldUSBVersionInstalled() => false;
            public int UpgradePackagesCount() => 0;
            public bool IsDesktopShortcutInstalled() => false;
            public bool IsProgramMenuShortcutInstalled() => false;
            /// <summary>
            /// The bundle counts as installed for any state other than NotPresented.
            /// </summary>
            public bool BundleInstalled => State != EState.NotPresented;
            public Version InstalledBundleVersion => null;
            public Version CurrentBundleVersion => null;
            public bool DesktopShortcutInstalled => false;
            public bool ProgramMenuShortcutInstalled => false;
            public bool IsUpgrade() => false;
            public bool IsDowngrade() => false;
        }

        // The package names and feature commands the bundle uses, taken from 002's resolver.
        private static readonly string[] Commands = typeof(PackageResolver).GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static)
            .Where(f => f.IsLiteral && f.FieldType == typeof(string)).Select(f => (string)f.GetValue(null)).ToArray();

        /// <summary>
        /// Returns the first constant that the resolver maps to p; constants that are not package
        /// names throw inside Try and become null, and First throws if no constant matches.
        /// </summary>
        private static string PackageName(EPackage p) => Commands.First(c => Try(() => PackageResolver.PackageNameAsEPackage(c)) == (EPackage?)p);

        private static T? Try<T>(Func<T> f) where T : struct
        {
            // Any exception becomes null, so a failed lookup can be compared or filtered inside a
            // LINQ query instead of ending it.
            try { return f(); } catch (Exception) { return null; }
        }

        private static string El(Func<string> field, object value)
        {
            // The element name is a common prefix from the string table followed by the suffix
            // that field returns, and the value is written between the opening and closing tags.
            var name = StringTable.CachedText92() + field();
            return $"<{name}>{value}</{name}>";
        }

        // Writes a BootstrapperApplicationData.xml with every MSI of the bundle and its features,
        // reads it back through 002's own readers and links them as detection does.
        private static Detected Bundle(EState state, params EPackage[] installed)
        {
            // Only EPackage members whose names end in MSI and that have a resolver name are used;
            // Try drops those for which PackageName's First throws.
            var msis = Enum.GetValues(typeof(EPackage)).Cast<EPackage>().Where(p => p.ToString().EndsWith("MSI", StringComparison.OrdinalIgnoreCase)
                && Try(() => PackageName(p).Length) != null).ToList();
            var yes = StringTable.CachedText93();
            var xml = "<Data>" + string.Concat(msis.Select((p, i) => "<Package>" + El(StringTable.CachedText175, PackageName(p)) + El(StringTable.CachedText67, "")
                    + El(StringTable.CachedText184, "no") + El(StringTable.CachedText186, yes) + El(StringTable.CachedText188, yes) + El(StringTable.CachedText190, "no")
                    + El(StringTable.CachedText192, i) + El(StringTable.CachedText197, "1.0.0.0") + "</Package>"))
                + string.Concat(msis.SelectMany(p => Commands.Where(c => Try(() => PackageResolver.FeatureCommandAsEFeature(p, c)) != null)
                    .Select(c => "<Feature>" + El(StringTable.CachedText173, c) + El(StringTable.CachedText175, PackageName(p)) + El(StringTable.CachedText177, 1) + "</Feature>")))
                + "</Data>";
            // A new GUID folder on each call keeps repeated or parallel calls from sharing one
            // file.
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "BootstrapperApplicationData.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, xml);
            var doc = new XPathDocument(file).CreateNavigator();

            var detected = new Detected { State = state };
            foreach (XPathNavigator node in doc.Select("/Data/Package"))
            {
                var msi = new MsiPackage3(node);
                // A package is marked installed only when it appears in the installed list.
                msi.SetPackageState(installed.Contains(msi.Type));
                detected.AvailablePackagesDict.Add(msi.Type, msi);
            }
            foreach (XPathNavigator node in doc.Select("/Data/Feature"))
            {
                var feature = new XmlPackageReader(node);
                // The cast and lookup need the Package pass to have filled the dictionary first; a
                // feature already in the map, or an obsolete one, is then skipped.
                var msi = (MsiPackage3)detected.AvailablePackagesDict[feature.PackageType()];
                // Obsolete features are no longer in the bundle.
                if (msi.FeatureMap().ContainsKey(feature.Feature()) || PackageDescriptorBase.IsObsolete(feature.Feature())) continue;
                // A feature takes its package's installed flag, is added to that package's map and
                // gets the package back, so the link runs both ways.
                feature.SetFlag(installed.Contains(msi.Type));
                msi.FeatureMap().Add(feature.Feature(), feature);
                feature.SetPackage(msi);
            }
            // The two EXEs read their versions from the placeholder table, which cannot be parsed
            // here: they are added as detection leaves them, not installed.
            foreach (var exe in new[] { EPackage.WinPcapPackagesExe, EPackage.IviSharedComponentsExe })
            {
                // GetUninitializedObject creates the EXE package without running its constructor;
                // only the container type, Type and Id are then set by reflection, and every other
                // field keeps its default value.
                var pkg = (App.Setup.Packages.ExePackage)RuntimeHelpers.GetUninitializedObject(typeof(App.Setup.Packages.ExePackage));
                typeof(PackageBase).GetField("m_ContainerType", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(pkg, EContainerType.EXE);
                typeof(PackageBase).GetProperty("Type").SetValue(pkg, exe);
                typeof(PackageBase).GetProperty("Id").SetValue(pkg, PackageName(exe));
                detected.AvailablePackagesDict.Add(exe, pkg);
            }
            return detected;
        }

        private static (InstallationPlanner, Burn) Planner(Detected detected)
        {
            var engine = new Burn();
            // After InitializeItems the planner's item tree and its starting option are ready to
            // read.
            var planner = new InstallationPlanner(new BootstrapperHost(engine), detected);
            planner.InitializeItems(detected.AvailablePackagesDict.Values);
            return (planner, engine);
        }

        /// <summary>
        /// Flattens every item into its sub-items, the level at which packages and features are
        /// requested.
        /// </summary>
        private static IEnumerable<ISubItem> SubItems(IPlanner planner) => planner.FullItems.Values.SelectMany(i => i.SubItems);

        /// <summary>
        /// Single throws if the feature has no MsiSubItem or appears under more than one item.
        /// </summary>
        private static ISubItem Feature(IPlanner planner, EFeature feature) => SubItems(planner).OfType<MsiSubItem>().Single(s => s.FeatureType == feature);

        [Fact]
        public void PlannerBuildsTheTreeAndEachOptionSelectsItsPackages()
        {
            // Nothing is installed, which is the case of a fresh machine.
            var (planner, _) = Planner(Bundle(EState.NotPresented));

            // Assert.Equal on the keys checks the order of the items as well as which items are
            // there.
            Assert.Equal(new[] { EItem.VirtualControlPanel, EItem.USBDrivers, EItem.IVIDrivers, EItem.LabViewDrivers, EItem.Guides, EItem.EtherCATFiles },
                planner.FullItems.Keys);
            Assert.Contains(SubItems(planner), s => s.PackageType == EPackage.WinPcapPackagesExe);
            Assert.Contains(planner.FullItems[EItem.EtherCATFiles].SubItems, s => ((MsiSubItem)s).FeatureType == EFeature.EtherCATESIFile2_018);
            // The documentation MSI's two older feature commands each resolve to their own feature.
            Assert.Equal(EFeature.VirtualControlPanelCHM, PackageResolver.FeatureCommandAsEFeature(EPackage.GuidesMSI, "VirtualControlPanelCHMFeature"));
            Assert.Equal(EFeature.ApplicationGuideManual, PackageResolver.FeatureCommandAsEFeature(EPackage.GuidesMSI, "ApplicationGuideFeature"));

            // A fresh machine starts with the standard packages.
            Assert.Equal(EInstallationOption.Standard, planner.Option);
            // Distinct is needed because several features of one MSI each name that package;
            // ordering both sides makes the comparison independent of order.
            var standard = SubItems(planner).Where(s => s.Requested).Select(s => s.PackageType).Distinct().OrderBy(p => p);
            Assert.Equal(new[] { EPackage.WinPcapPackagesExe, EPackage.VirtualControlPanelMsi, EPackage.USBDrivers64MSI, EPackage.USBDrivers86MSI, EPackage.GuidesMSI }.OrderBy(p => p), standard);
            Assert.True(planner.FullItems[EItem.VirtualControlPanel].Requested);
            Assert.False(planner.FullItems[EItem.LabViewDrivers].Requested);

            planner.RequestInstallationOption(EInstallationOption.Full);
            Assert.Equal(EInstallationOption.Full, planner.Option);
            // Full requests every sub-item the user can change; sub-items that are not Userable
            // are not checked.
            Assert.All(SubItems(planner).Where(s => s.Userable), s => Assert.True(s.Requested));

            // Back to standard clears what is not installed before selecting the standard set.
            planner.RequestInstallationOption(EInstallationOption.Standard);
            // An EtherCAT feature that Full requested is cleared again, while the main program
            // feature stays requested.
            Assert.False(Feature(planner, EFeature.EtherCATESIFile2_008).Requested);
            Assert.True(Feature(planner, EFeature.VirtualControlPanel).Requested);

            // Ticking one more item by hand makes the selection custom.
            var options = new List<EInstallationOption>();
            ((IPlanner)planner).InstallationOptionChangedEvent += e => options.Add(e.Option);
            // Raising the sub-item's user event acts as the user ticking it.
            Feature(planner, EFeature.GenesysPlusLabVIEWDrivers).FireOnUserRequestSubItemStateEvent(new UserRequestSubItemStateEventArgs(true));
            Assert.Equal(EInstallationOption.Custom, planner.Option);
            // The last event value shows that the switch to Custom was announced, not just stored.
            Assert.Equal(EInstallationOption.Custom, options.Last());
        }

        [Fact]
        public void SelectingAFeatureSelectsWhatItDependsOnAndReleasesItWithTheLastUser()
        {
            var (planner, _) = Planner(Bundle(EState.NotPresented));
            var shared = SubItems(planner).Single(s => s.PackageType == EPackage.IviSharedComponentsExe);
            var main = Feature(planner, EFeature.GenesysPlusIVIDriverx64MainFeature);
            var zplus = Feature(planner, EFeature.ZPlusIVIDriverMainFeature);

            // Requesting GenesysPlusIVIDriverx64MainFeature pulls in the shared components EXE and
            // its own doc and source features, but not GenesysIVIDriverx64DocFeature.
            main.FireOnUserRequestSubItemStateEvent(new UserRequestSubItemStateEventArgs(true));
            Assert.True(shared.Requested);
            Assert.True(Feature(planner, EFeature.GenesysPlusIVIDriverx64DocFeature).Requested);
            Assert.True(Feature(planner, EFeature.GenesysPlusIVIDriverx64SourceFeature).Requested);
            Assert.False(Feature(planner, EFeature.GenesysIVIDriverx64DocFeature).Requested);

            zplus.FireOnUserRequestSubItemStateEvent(new UserRequestSubItemStateEventArgs(true));
            // With ZPlusIVIDriverMainFeature still requested, releasing the main feature drops its
            // doc feature but keeps the shared components.
            main.FireOnUserRequestSubItemStateEvent(new UserRequestSubItemStateEventArgs(false));
            Assert.True(shared.Requested);
            Assert.False(Feature(planner, EFeature.GenesysPlusIVIDriverx64DocFeature).Requested);

            zplus.FireOnUserRequestSubItemStateEvent(new UserRequestSubItemStateEventArgs(false));
            // The shared components are released only once the last feature that needs them is
            // released.
            Assert.False(shared.Requested);
        }

        [Fact]
        public void EachActionPlansAnInstalledPackageByItsPolicy()
        {
            // The bundle is installed, and only the main MSI in it is installed.
            var detected = Bundle(EState.Installed, EPackage.VirtualControlPanelMsi);
            var (planner, engine) = Planner(detected);
            var id = detected.AvailablePackagesDict[EPackage.VirtualControlPanelMsi].Id;
            Assert.True(Feature(planner, EFeature.VirtualControlPanel).Requested);

            // The mode is set before each plan, so every call plans the same installed package
            // under a different policy.
            RequestState Plan(EActionMode mode)
            {
                planner.SetActionMode(mode);
                return engine.PlanPackage(id);
            }

            Assert.Equal(RequestState.Present, Plan(EActionMode.Install));
            Assert.Equal(RequestState.Present, Plan(EActionMode.Upgrade));
            Assert.Equal(RequestState.Repair, Plan(EActionMode.Repair));
            Assert.Equal(RequestState.Absent, Plan(EActionMode.Uninstall));
            Assert.Equal(RequestState.Present, Plan(EActionMode.Modify));

            // Modify adds what is ticked and leaves the rest cached.
            var labview = detected.AvailablePackagesDict[EPackage.LabViewZPlusDriverMSI].Id;
            // In Modify, a package that is neither installed nor ticked is only cached; ticking
            // its feature changes the plan to Present.
            Assert.Equal(RequestState.Cache, engine.PlanPackage(labview));
            Feature(planner, EFeature.ZPlusLabVIEWDrivers).FireOnUserRequestSubItemStateEvent(new UserRequestSubItemStateEventArgs(true));
            Assert.Equal(RequestState.Present, engine.PlanPackage(labview));
            // A package that is not installed is left alone on uninstall.
            planner.SetActionMode(EActionMode.Uninstall);
            Assert.Equal(RequestState.None, engine.PlanPackage(detected.AvailablePackagesDict[EPackage.GuidesMSI].Id));
        }

        [Fact]
        public void ExecutorReportsProgressUntilCancelled()
        {
            var burn = new Burn();
            var executor = new PackageExecutor(new BootstrapperHost(burn));
            IExecutor events = executor;
            var progress = new List<(int, int)>();
            // package starts at -1 and holds the latest package progress, so each overall event
            // records the pair current at that moment.
            var package = -1;
            events.ExecutePackageProgressChangedEvent += e => package = e.Progress;
            events.ExecuteOverallProgressChangedEvent += e => progress.Add((package, e.OverallProgress));

            burn.ExecuteBegin();
            Assert.True(events.IsExecuting);
            // Before completion the handler lets execution continue, and the single event pair is
            // recorded as (40, 20).
            Assert.NotEqual(Result.Cancel, burn.ExecuteProgress(40, 20));
            Assert.Equal(new[] { (40, 20) }, progress);

            // MarkComplete with a user cancel ends execution: later progress returns Cancel and
            // records no further pair.
            executor.MarkComplete(new CancelRequestedEventArgs(ECanceledBy.User));
            Assert.Equal(Result.Cancel, burn.ExecuteProgress(60, 30));
            Assert.Single(progress);
        }

        // The arguments as the host's command line gives them.
        private class Arguments : IArgument
        {
            /// <summary>
            /// Only the action mode varies between tests; silent mode is always on and no
            /// installation option is given.
            /// </summary>
            public EActionMode ActionMode { get; set; }
            public bool SilentMode => true;
            public bool IsSplashScreenMode => false;
            public bool IsReset => false;
            public EInstallationOption? Option => null;
        }

        // The bundle as a silent operator sees it: its arguments, detector and planner.
        private class SilentBundle : IBundle
        {
            /// <summary>
            /// Plans records each Plan call in order, and Mode reports the last planned action, or
            /// the enum default when none has been planned.
            /// </summary>
            public List<EActionMode> Plans = new List<EActionMode>();
            public event InstallationBeginEventHandler InstallationBeginEvent;
            public event InstallationCompleteEventHandler InstallationCompleteEvent;
            public event InstallationFailedEventHandler InstallationFailedEvent;
            public event BundleErrorEventHandler BundleErrorEvent;
            public event StartApplyingEventHandler StartApplyingEvent;
            public event UserCancelEventHandler UserCancelEvent;
            public event JobDoneEventHandler JobDoneEvent;
            public IArgument ArgumentHelper { get; set; }
            public IDetector Detector { get; set; }
            public IPlanner Planner { get; set; }
            public IBAModel BAModel => null;
            public IExecutor Executor => null;
            public IStatusSummarizer StatusSummarizer => null;
            public EActionMode Mode => Plans.LastOrDefault();
            public bool InstallationSucceeded => false;
            public bool PerMachine => true;
            public string InstallationPath => null;
            public string DocumentationPath => null;
            public string FenleVikFolder => null;
            public string Name => null;
            public Version Version => null;
            public void SetInstallationPath(string path) { }
            public void Plan(EActionMode action) => Plans.Add(action);
            public void Detect() { }
            public void Execute() { }
            public void LogMessage(string message) { }
            public void Cancel(ECanceledBy cancelBy) { }
            /// <summary>
            /// SignalDone and Complete raise the bundle's events, so the test decides when the
            /// silent run ends.
            /// </summary>
            public void SignalDone() => JobDoneEvent?.Invoke(new JobDoneEventArgs());
            public void UninstallOldUSB() { }
            public void UninstallWinpcap() { }
            public void UninstallIVISharedComponent() { }
            public void Restart() { }
            public void LaunchFromSystem() { }
            public bool IsRelationUpgrade() => false;
            public void Complete() => InstallationCompleteEvent?.Invoke(new InstallationCompleteEventArgs());
        }

        [Theory]
        [InlineData(EState.NotPresented, EActionMode.Install)]
        [InlineData(EState.Installed, EActionMode.Repair)]
        [InlineData(EState.Installed, EActionMode.Uninstall)]
        public async Task SilentRunPlansItsActionAndEndsWhenTheBundleIsDone(EState state, EActionMode mode)
        {
            var detected = Bundle(state);
            var (planner, _) = Planner(detected);
            var bundle = new SilentBundle
            {
                ArgumentHelper = new Arguments { ActionMode = mode },
                Detector = detected,
                Planner = planner,
            };

            // Start plans at once and returns a task that stays open until the bundle reports
            // completion.
            var run = SilentOperatorFactory.CreateOperator(bundle).Start();
            Assert.Equal(new[] { mode }, bundle.Plans);
            Assert.False(run.IsCompleted);
            bundle.Complete();
            // WaitAsync throws TimeoutException, failing the test, if the run has not ended within
            // 10 s of Complete.
            await run.WaitAsync(TimeSpan.FromSeconds(10));
        }

        [Fact]
        public void SilentRunRefusesAStateItCannotHandleAndEnds()
        {
            var detected = Bundle(EState.NotPresented);
            var (planner, _) = Planner(detected);
            var bundle = new SilentBundle
            {
                ArgumentHelper = new Arguments { ActionMode = EActionMode.Repair },
                Detector = detected,
                Planner = planner,
            };

            // Repair without an installed bundle must end the run by itself, without planning and
            // without Complete being called.
            Assert.True(SilentOperatorFactory.CreateOperator(bundle).Start().Wait(TimeSpan.FromSeconds(10)));
            Assert.Empty(bundle.Plans);
        }
    }
}
