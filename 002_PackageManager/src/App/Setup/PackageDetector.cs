/*
 * Builds the installer's view of which packages and features exist and which are installed. The
 * constructor reads the bootstrapper data file: overview settings, available packages and
 * features. It then links each feature to the MSI package that owns it and subscribes to the
 * host's detection events. RunDetection starts engine detection and blocks on a ManualResetEvent
 * while the handlers record related packages, feature states, package states and bundle state.
 * DetectCompleteHandler detaches the handlers, merges related packages into the available ones and
 * releases the wait. Query methods such as GetFamilyState, IsUpgrade and UpgradePackagesCount read
 * the resulting dictionaries, so they reflect installed state only after a detection run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using System.Xml.XPath;
using App.Setup.Packages;
using App.Strings;
using PackageManager.Installer.Detectors;
using PackageManager.Installer.Enums;
using PackageManager.Installer.Engine;
using PackageManager.Installer.Helpers;
using PackageManager.Installer.PackageContainers;
using BootStrapperApplication = Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Microsoft.Deployment.WindowsInstaller;
using FenleVik.CoreHelpers.BootstrapCore;

namespace App.Setup
{
    internal class PackageDetector : ModelBase, IDetector, IConstant
    {
        #region  Fields

        private const string STR_BootstrapperApplicationData = @"http://schemas.microsoft.com/wix/2010/BootstrapperApplicationData";


        private IPackageFinder _packageFinder;
        private string _executeArgs;
        /// <summary>
        /// Set during detection from the feature labelled AppInfo.PrimaryLabel; once true it stays
        /// true. IsProgramMenuShortcutInstalled returns it.
        /// </summary>
        private bool _isInstalliVIIPEngineSharedComponent;
        /// <summary>
        /// Set during detection from the feature labelled AppInfo.SecondaryLabel; once true it
        /// stays true. IsDesktopShortcutInstalled returns it.
        /// </summary>
        private bool _isInstalliVIIPEngineWinPCppPackage;
        /// <summary>
        /// Created signalled in Init. RunDetection resets it and waits on it, and
        /// DetectCompleteHandler sets it.
        /// </summary>
        private ManualResetEvent _manualResetEvent;

        private EState _state;

        /// <summary>
        /// Read from the overview node; it stays false when that value is absent.
        /// </summary>
        private bool _shouldDetect;

        private string _bundleDisplayName;

        #endregion

        #region  Constructor
        public PackageDetector(IBAModel model, IPackageFinder packageFinder) : base(model)
        {
            _packageFinder = packageFinder;

            // Init runs before parsing so the state, the current bundle version and the wait event
            // are ready before any handler can be attached.
            Init();
            using (FileStream stream = BootstrapperData.OpenDataFile())
            {
                XPathDocument document = new XPathDocument(stream);
                XPathNavigator navigator = document.CreateNavigator();
                XmlNamespaceManager manager = new XmlNamespaceManager(navigator.NameTable);
                manager.AddNamespace(StringTable.CachedText109(), StringTable.CachedText110());
                // All three queries use the prefix registered above; the overview is expected as a
                // single node, while packages and features are node sets.
                XPathNavigator overviewNavigator = navigator.SelectSingleNode(StringTable.CachedText111(), manager);
                XPathNodeIterator availablePackageIterator = navigator.Select(StringTable.CachedText112(), manager);
                XPathNodeIterator featureIterator = navigator.Select(StringTable.CachedText113(), manager);

                try
                {
                    ParseOverviewNavigator(overviewNavigator);
                    // The related, obsolete and related-feature dictionaries start empty and are
                    // filled only by detection handlers.
                    RelatedPackagesDict = new Dictionary<EPackage, IRelatedPackage>();
                    InstalledObsoletePackagesDict = new Dictionary<EPackage, IRelatedPackage>();
                    RelatedFeatures = new Dictionary<EFeature, IFeatureSelection>();
                    AvailablePackagesDict = ParseAvailablePackages(availablePackageIterator);
                    FeaturesDict = ParseFeatures(featureIterator);

                    // PreparePackages needs both parsed dictionaries, so it must follow both parse
                    // calls.
                    PreparePackages(AvailablePackagesDict, FeaturesDict);
                    // Handlers are attached only after every dictionary they write into exists.
                    RegisterEventListeners(GetModel());

                }
                catch (Exception ex)
                {
                    // Any parse or linking failure is logged and rethrown, so construction fails.
                    Log(ex.Message);
                    throw ex;
                }
            }
        }
        #endregion

        #region Properties


        private IDictionary<EFeature, IFeatureInstallState> FeaturesDict { get; set; }

        private IDictionary<EPackage, IRelatedPackage> RelatedPackagesDict { get; set; }

        private IDictionary<EFeature, IFeatureSelection> RelatedFeatures { get; set; }


        public EState State
        {
            get => _state;
            private set => _state = value;
        }


        public bool GetShouldDetect()
        {
            return _shouldDetect;
        }

        public void SetShouldDetect(bool shouldDetect)
        {
            _shouldDetect = shouldDetect;
        }

        public string GetBundleDisplayName()
        {
            return _bundleDisplayName;
        }

        private void SetBundleDisplayName(string bundleDisplayName)
        {
            _bundleDisplayName = bundleDisplayName;
        }

        public bool DesktopShortcutInstalled { get; private set; }

        public bool ProgramMenuShortcutInstalled { get; private set; }


        public IDictionary<EPackage, IAvailablePackage> AvailablePackagesDict { get; set; }


        public IDictionary<EPackage, IRelatedPackage> InstalledObsoletePackagesDict { get; set; }

        public Version CurrentBundleVersion { get; private set; }

        public Version InstalledBundleVersion { get; private set; }

        public bool BundleInstalled { get; private set; }



        #endregion

        #region Public Methods
        public bool IsDesktopShortcutInstalled()
        {
            return _isInstalliVIIPEngineWinPCppPackage;
        }

        public bool IsProgramMenuShortcutInstalled()
        {
            return _isInstalliVIIPEngineSharedComponent;
        }

        /// <summary>
        /// Resets the event, starts engine detection and blocks until DetectCompleteHandler sets
        /// the event, so the handlers must be able to run while this thread waits.
        /// </summary>
        public void RunDetection()
        {
            _manualResetEvent.Reset();
            Log(StringTable.CachedText114());

            GetModel().Detect();
            Log(StringTable.CachedText115());
            _manualResetEvent.WaitOne();

            Log(StringTable.CachedText116());
        }

        /// <summary>
        /// An available package reports its detected state, and a package known only as related or
        /// as installed-obsolete reports NotAvailable. Any other package throws.
        /// </summary>
        public EPackageState GetFamilyState(EPackage package)
        {
            if (AvailablePackagesDict.ContainsKey(package))
            {
                return AvailablePackagesDict[package].State;
            }
            else
            {
                if (RelatedPackagesDict.ContainsKey(package))
                {
                    return EPackageState.NotAvailable;
                }
                else
                {

                    if (InstalledObsoletePackagesDict.ContainsKey(package))
                    {
                        return EPackageState.NotAvailable;
                    }

                    throw new Exception(StringTable.CachedText117());

                }

            }

        }

        public bool HasOldUSBVersionInstalled()
        {
            return RegistryHelper.IsAnyInstalled();
        }

        /// <summary>
        /// Installed and ShouldUpgraded both count as installed. A package unknown to
        /// GetFamilyState makes this throw.
        /// </summary>
        public bool IsIVISharedComponentInstalled()
        {
            var state = GetFamilyState(EPackage.IviSharedComponentsExe);
            if (state == EPackageState.Installed || state == EPackageState.ShouldUpgraded)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Needs three things: the WinPcap package is in the available set, it was detected as
        /// Installed, and RegistryHelper.LambdaKeyExists is false.
        /// </summary>
        public bool IsWinpcapInstalled()
        {
            return AvailablePackagesDict.ContainsKey(EPackage.WinPcapPackagesExe) && AvailablePackagesDict[EPackage.WinPcapPackagesExe].State == EPackageState.Installed && !RegistryHelper.LambdaKeyExists();
        }

        /// <summary>
        /// Unlike GetFamilyState, a package not in the available set throws KeyNotFoundException.
        /// </summary>
        public EPackageState GetPackageState(EPackage packageType)
        {
            return AvailablePackagesDict[packageType].State;
        }

        /// <summary>
        /// Counts available packages whose detected state is ShouldUpgraded.
        /// </summary>
        public int UpgradePackagesCount()
        {
            return AvailablePackagesDict.Values.Where(p => p.State == EPackageState.ShouldUpgraded).Count();
        }

        /// <summary>
        /// Both version checks are false while either version is null. For example, installed 2.0
        /// with current 1.5 makes IsDowngrade true and IsUpgrade false, and equal versions make
        /// both false.
        /// </summary>
        public bool IsDowngrade()
        {
            return CurrentBundleVersion != null && InstalledBundleVersion != null && InstalledBundleVersion > CurrentBundleVersion;
        }

        public bool IsUpgrade()
        {
            return CurrentBundleVersion != null && InstalledBundleVersion != null && InstalledBundleVersion < CurrentBundleVersion;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Updates only MSI packages that expose a feature map. Other container types, or MSI
        /// packages without a map, are skipped silently. An unknown package, or a feature missing
        /// from the map, throws.
        /// </summary>
        private void SetFeatureState(EPackage package, EFeature feature, bool installeState)
        {
            if (AvailablePackagesDict.ContainsKey(package))
            {
                IAvailablePackage pInfomation = AvailablePackagesDict[package];
                if (pInfomation.ContainerType == EContainerType.MSI)
                {
                    IPackageFeatureMap p = pInfomation as IPackageFeatureMap;
                    if (p != null)
                    {
                        if (p.FeatureMap().ContainsKey(feature))
                        {
                            p.FeatureMap()[feature].SetFlag(installeState);
                        }
                        else
                        {
                            throw new Exception(StringTable.CachedText118());
                        }
                    }
                }
            }
            else
            {
                throw new Exception(StringTable.CachedText119());
            }
        }



        /// <summary>
        /// Packages that RepairSupport marks as required hosts become ExeRelatedPackage and go to
        /// the related or obsolete dictionary, depending on IsObsolete. All others become
        /// MsiRelatedPackage and have their features registered. Dictionary.Add throws when a
        /// package type is reported twice.
        /// </summary>
        private void AddRelatedPackage(string packageId, string productCode)
        {
            EPackage package = ToPackage(packageId);
            ExeRelatedPackage rPackage;
            if (RepairSupport.IsRequiredHostPackage(package))
            {
                rPackage = new ExeRelatedPackage(package);

                if (!rPackage.IsObsolete())
                {
                    RelatedPackagesDict.Add(rPackage.Type, rPackage);

                }
                else
                {
                    InstalledObsoletePackagesDict.Add(rPackage.Type, rPackage);
                }

            }
            else
            {
                MsiRelatedPackage msiPackage = new MsiRelatedPackage(packageId, productCode);
                RelatedPackagesDict.Add(msiPackage.Type, msiPackage);
                foreach (IFeatureSelection rFeature in msiPackage.Features())
                {
                    try
                    {

                        // A feature already present in RelatedFeatures makes Add throw
                        // ArgumentException, which is rethrown to the detection handler.
                        RelatedFeatures.Add(rFeature.Feature(), rFeature);

                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }

                }
            }


        }


        private void SetPackageState(EPackage package, bool installeState)
        {
            AvailablePackagesDict[package].SetPackageState(installeState);
        }

        /// <summary>
        /// Runs once, at detection completion. When RegistryHelper finds them installed, it adds
        /// the USB driver and shared components packages. Each versioned package found for the
        /// current bundle version then loads into the available set. Finally, each related package
        /// is attached to the available package of the same type.
        /// </summary>
        private void UpateNotGapPlusPackagesState()
        {
            if (IsPreGAompPlusRelatedPackageInstalled())
            {
                PackageHelper.AddUsbDriverPackage(AvailablePackagesDict, RelatedPackagesDict);

            }
            if (IsUnkownPackageIVIShutdownApplicationInstalled())
            {
                PackageHelper.AddIviSharedComponentsPackage(AvailablePackagesDict, RelatedPackagesDict);
            }

            IEnumerable<IVersionedPackage> pInfo = _packageFinder.FindPackages(CurrentBundleVersion);
            //Update Package State
            foreach (IVersionedPackage item in pInfo)
            {
                item.LoadAvailable(AvailablePackagesDict);
            }

            foreach (KeyValuePair<EPackage, IRelatedPackage> item in RelatedPackagesDict)
            {
                EPackage type = item.Key;
                IRelatedPackage rPackage = item.Value;

                // Related packages with no available package of the same type stay unattached. An
                // available package can hold only one related package, and a second one throws
                // with the package id.
                if (AvailablePackagesDict.ContainsKey(type))
                {
                    IAvailablePackage package = AvailablePackagesDict[type];
                    if (package.ReleatedPackage == null)
                    {
                        package.ReleatedPackage = rPackage;
                    }
                    else
                    {
                        throw new Exception(StringTable.CachedText120() + package.Id + StringTable.CachedText121());
                    }

                }


            }
        }

        /// <summary>
        /// A missing overview node throws. Each of the three values is applied only when present,
        /// so absent ones keep their defaults: detection flag false, display name and execute
        /// arguments null.
        /// </summary>
        private void ParseOverviewNavigator(XPathNavigator navigtor)
        {
            if (navigtor == null)
            {
                throw new Exception(StringTable.CachedText122());
            }

            bool? shouldDetect = XPathHelper.SelectBool(navigtor, StringTable.CachedText123());
            if (shouldDetect != null)
            {
                SetShouldDetect(shouldDetect.Value);
            }

            string bundleDisplayName = XPathHelper.SelectValue(navigtor, StringTable.CachedText67());
            if (bundleDisplayName != null)
            {
                SetBundleDisplayName(bundleDisplayName);
            }

            string mainExeArgs = XPathHelper.SelectValue(navigtor, StringTable.CachedText124());
            if (mainExeArgs != null)
            {
                _executeArgs = mainExeArgs;
            }


        }

        /// <summary>
        /// Every package node must name a container type. EXE and MSI nodes build their package
        /// classes, while MSP and MSU throw. Entries are keyed by package Type, so two nodes of the
        /// same type make Add throw.
        /// </summary>
        private IDictionary<EPackage, IAvailablePackage> ParseAvailablePackages(XPathNodeIterator iterator)
        {
            Dictionary<EPackage, IAvailablePackage> dict = new Dictionary<EPackage, IAvailablePackage>();
            foreach (XPathNavigator item in iterator)
            {
                EContainerType? type = GetEContainterTypeO(item, StringTable.CachedText125());
                if (type == null)
                {
                    throw new Exception(StringTable.CachedText126());
                }

                IAvailablePackage pInfo;
                if (type == EContainerType.EXE)
                {
                    pInfo = new Packages.ExePackage(item);
                }
                else if (type == EContainerType.MSI)
                {
                    pInfo = new MsiPackage3(item);
                }
                else
                {
                    throw new Exception(StringTable.CachedText127());
                }

                dict.Add(pInfo.Type, pInfo);

            }

            return dict;
        }

        /// <summary>
        /// Returns null only when the value is absent. The comparisons are case-sensitive, and an
        /// unmatched value falls back to EXE instead of failing.
        /// </summary>
        private static EContainerType? GetEContainterTypeO(XPathNavigator item, string subItem)
        {
            string evalue = XPathHelper.SelectValue(item, subItem);
            if (evalue == null)
            {
                return null;
            }
            if (evalue.Equals(StringTable.CachedText128(), StringComparison.InvariantCulture))
            {
                return EContainerType.EXE;
            }
            else if (evalue.Equals(StringTable.CachedText129(), StringComparison.InvariantCulture))
            {
                return EContainerType.MSI;
            }
            else if (evalue.Equals(StringTable.CachedText130(), StringComparison.InvariantCulture))
            {
                return EContainerType.MSP;
            }
            else if (evalue.Equals(StringTable.CachedText131(), StringComparison.InvariantCulture))
            {
                return EContainerType.MSU;
            }

            return EContainerType.EXE;
        }

        /// <summary>
        /// Each feature node is read by XmlPackageReader and keyed by its feature; a repeated
        /// feature makes Add throw.
        /// </summary>
        private IDictionary<EFeature, IFeatureInstallState> ParseFeatures(XPathNodeIterator iterator)
        {
            Dictionary<EFeature, IFeatureInstallState> dict = new Dictionary<EFeature, IFeatureInstallState>();

            foreach (XPathNavigator item in iterator)
            {
                XmlPackageReader feature = new XmlPackageReader(item);

                dict.Add(feature.Feature(), feature);
            }

            return dict;
        }

        /// <summary>
        /// Generate the combination of available packages &amp; features
        /// </summary>
        /// <param name="AvailablePackagesDict"></param>
        /// <param name="FeaturesDict"></param>
        private void PreparePackages(IDictionary<EPackage, IAvailablePackage> AvailablePackagesDict, IDictionary<EFeature, IFeatureInstallState> FeaturesDict)
        {
            // Each feature's owning package is looked up by PackageType. A missing package throws
            // KeyNotFoundException, and a package without a feature map throws. Links go both
            // ways: a map entry under the feature, and the feature's reference back to the
            // package.
            foreach (KeyValuePair<EFeature, IFeatureInstallState> item in FeaturesDict)
            {
                EFeature type = item.Key;
                IFeatureInstallState rPackage = item.Value;

                IAvailablePackage package = AvailablePackagesDict[rPackage.PackageType()];
                IPackageFeatureMap msiPackage = package as IPackageFeatureMap;
                if (msiPackage != null)
                {
                    msiPackage.FeatureMap().Add(type, rPackage);
                    rPackage.SetPackage(package);

                }
                else
                {
                    throw new Exception(StringTable.CachedText132());
                }


            }
        }
        /// <summary>
        /// Same registry check as HasOldUSBVersionInstalled, plus a log line when it finds
        /// something.
        /// </summary>
        private bool IsPreGAompPlusRelatedPackageInstalled()
        {
            bool isInstalled = RegistryHelper.IsAnyInstalled();
            if (isInstalled)
            {
                Log(StringTable.CachedText134());
            }

            return isInstalled;
        }

        private bool IsUnkownPackageIVIShutdownApplicationInstalled()
        {
            bool isInstalled = RegistryHelper.IsProductInstalled();
            if (isInstalled)
            {
                Log(StringTable.CachedText133());
            }

            return isInstalled;
        }


        /// <summary>
        /// Asks Windows Installer directly by product code. The first feature named
        /// AppInfo.PrimaryLabel decides, and it counts only if installed locally. A product that is
        /// not installed, or lacks that feature, gives false.
        /// </summary>
        private bool IsIVIShutdownShortcutInstalled(string productId)
        {
            Microsoft.Deployment.WindowsInstaller.ProductInstallation model = new Microsoft.Deployment.WindowsInstaller.ProductInstallation(productId);
            if (model.IsInstalled)
            {
                foreach (Microsoft.Deployment.WindowsInstaller.FeatureInstallation item in model.Features)
                {

                    if (item.FeatureName == AppInfo.PrimaryLabel)
                    {
                        return item.State == InstallState.Local;
                    }
                }
            }

            return false;
        }
        /// <summary>
        /// Same check as IsIVIShutdownShortcutInstalled, but for the feature named
        /// AppInfo.SecondaryLabel.
        /// </summary>
        private bool IsIVIApplicationShortcutInstalled(string productId)
        {
            ProductInstallation model = new ProductInstallation(productId);
            if (model.IsInstalled)
            {
                foreach (FeatureInstallation item in model.Features)
                {

                    if (item.FeatureName == AppInfo.SecondaryLabel)
                    {
                        return item.State == InstallState.Local;
                    }
                }
            }

            return false;
        }
        private void Init()
        {
            State = EState.NotPresented;
            CurrentBundleVersion = null;
            InstalledBundleVersion = null;
            // The current bundle version comes from the engine version variable named by
            // AppInfo.HelpFileName and stays null if the lookup fails.
            Version version = GetModel().GetVersion(AppInfo.HelpFileName);
            if (version != null)
            {
                CurrentBundleVersion = version;
            }
            _isInstalliVIIPEngineSharedComponent = false;
            _isInstalliVIIPEngineWinPCppPackage = false;
            // Created signalled, so the event is open until the first RunDetection resets it.
            _manualResetEvent = new ManualResetEvent(true);
        }


        #region Event Listner
        /// <summary>
        /// Records the related bundle's version. A version higher than the current bundle gives
        /// HigherInstalled, and anything else, including equal, gives LowerInstalled; for example,
        /// installed 3.1 against current 3.0 is HigherInstalled. If several related bundles are
        /// reported, the last one wins.
        /// </summary>
        private void DetectRelatedBundleHandle(object sender, BootStrapperApplication.DetectRelatedBundleEventArgs e)
        {
            InstalledBundleVersion = e.Version;
            if (InstalledBundleVersion > CurrentBundleVersion)
            {
                State = EState.HigherInstalled;
            }
            else
            {
                State = EState.LowerInstalled;
            }


        }

        /// <summary>
        /// Sets Installed only while the state is still NotPresented, so a state already set by a
        /// related bundle is kept.
        /// </summary>
        private void DetectBeginHandler(object sender, BootStrapperApplication.DetectBeginEventArgs e)
        {
            bool isInstalled = e.Installed;
            BundleInstalled = isInstalled;


            if (isInstalled)
            {
                if (State == EState.NotPresented)
                {
                    State = EState.Installed;
                }

            }

        }

        /// <summary>
        /// Ids that PackageHelper recognises as supported products are architecture-normalized
        /// before being mapped to a package. Each reported product is also checked through Windows
        /// Installer for the two labelled features, until the matching flag turns true.
        /// </summary>
        private void DetectRelatedMsiPackageHandler(object sender, BootStrapperApplication.DetectRelatedMsiPackageEventArgs e)
        {
            Log(StringTable.CachedText135() + e.PackageId);
            string id = e.PackageId;
            if (PackageHelper.IsSupportedProductName(id))
            {
                id = PackageHelper.NormalizeArchitectureName(id);
            }
            AddRelatedPackage(id, e.ProductCode);

            if (!_isInstalliVIIPEngineWinPCppPackage)
            {
                _isInstalliVIIPEngineWinPCppPackage = IsIVIApplicationShortcutInstalled(e.ProductCode);
            }

            if (!_isInstalliVIIPEngineSharedComponent)
            {
                _isInstalliVIIPEngineSharedComponent = IsIVIShutdownShortcutInstalled(e.ProductCode);
            }



        }

        /// <summary>
        /// A Local feature state marks the feature installed in its package's map. The two labelled
        /// features also raise their flags, which are never cleared here.
        /// </summary>
        private void DetectMsiFeatureHandler(object sender, BootStrapperApplication.DetectMsiFeatureEventArgs e)
        {
            EPackage localPackage = ToPackage(e.PackageId);
            EFeature localEFeature = PackageResolver.FeatureCommandAsEFeature(localPackage, e.FeatureId);

            SetFeatureState(localPackage, localEFeature, e.State == BootStrapperApplication.FeatureState.Local);
            if (e.FeatureId.Equals(AppInfo.PrimaryLabel, StringComparison.Ordinal))
            {
                if (!_isInstalliVIIPEngineSharedComponent)
                {
                    _isInstalliVIIPEngineSharedComponent = (e.State == BootStrapperApplication.FeatureState.Local);
                }
            }
            else if (e.FeatureId.Equals(AppInfo.SecondaryLabel, StringComparison.Ordinal))
            {
                if (!_isInstalliVIIPEngineWinPCppPackage)
                {
                    _isInstalliVIIPEngineWinPCppPackage = (e.State == BootStrapperApplication.FeatureState.Local);
                }
            }

        }

        /// <summary>
        /// Present counts as installed; every other engine package state counts as not installed.
        /// </summary>
        private void DetectPackageCompleteHandler(object sender, BootStrapperApplication.DetectPackageCompleteEventArgs e)
        {
            EPackage localPackage = ToPackage(e.PackageId);
            SetPackageState(localPackage, e.State == BootStrapperApplication.PackageState.Present);
        }

        /// <summary>
        /// Package states are finalized here, before the event is set, so RunDetection returns only
        /// after they are complete, or after finalizing them threw.
        /// </summary>
        private void DetectCompleteHandler(object sender, BootStrapperApplication.DetectCompleteEventArgs e)
        {
            // Handlers are detached before the merge, so later engine detection events no longer
            // update this object.
            UnregisterEventListeners(GetModel());
            try
            {
                UpateNotGapPlusPackagesState();
                Log(StringTable.CachedText136());
            }
            finally
            {
                // The finally block releases the waiting RunDetection even when the merge throws.
                _manualResetEvent.Set();
            }
        }




        #endregion
        #region Event Registration


        /// <summary>
        /// The model must be a BootstrapperHost, because the events belong to its WiX application
        /// object.
        /// </summary>
        private void RegisterEventListeners(IBAModel model)
        {
            BootstrapperHost host = model as BootstrapperHost;

            host.GetApplication().DetectRelatedMsiPackage += DetectRelatedMsiPackageHandler;
            host.GetApplication().DetectMsiFeature += DetectMsiFeatureHandler;
            host.GetApplication().DetectPackageComplete += DetectPackageCompleteHandler;
            host.GetApplication().DetectBegin += DetectBeginHandler;
            host.GetApplication().DetectComplete += DetectCompleteHandler;
            host.GetApplication().DetectRelatedBundle += DetectRelatedBundleHandle;


        }

        /// <summary>
        /// Removes exactly the six handlers added in RegisterEventListeners, so both lists must be
        /// kept in step.
        /// </summary>
        private void UnregisterEventListeners(IBAModel model)
        {
            BootstrapperHost host = model as BootstrapperHost;

            host.GetApplication().DetectRelatedMsiPackage -= DetectRelatedMsiPackageHandler;
            host.GetApplication().DetectMsiFeature -= DetectMsiFeatureHandler;
            host.GetApplication().DetectPackageComplete -= DetectPackageCompleteHandler;
            host.GetApplication().DetectBegin -= DetectBeginHandler;
            host.GetApplication().DetectComplete -= DetectCompleteHandler;
            host.GetApplication().DetectRelatedBundle -= DetectRelatedBundleHandle;


        }
        #endregion

        #endregion

    }


}
