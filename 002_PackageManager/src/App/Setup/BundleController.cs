using App.Strings;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using PackageManager.Installer.Arguments;
using PackageManager.Installer.Bundles;
using PackageManager.Installer.Detectors;
using PackageManager.Installer.Enums;
using PackageManager.Installer.Events;
using PackageManager.Installer.Executors;
using PackageManager.Installer.Helpers;
using PackageManager.Installer.Engine;
using PackageManager.Installer.PackageContainers;
using PackageManager.Installer.Planners;
using PackageManager.Installer.Status;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using FenleVik.CoreHelpers.BootstrapCore;
using FenleVik.WindowsHelpers.Utilities;

namespace App.Setup
{
    internal class BundleController : IBundle, IConstant
    {
        private ApplyRestart _applyRestart;
        private bool? _installationSucceeded;
        private bool _canceled;
        private Action<string> _log;
        private IEnumerable<string> _commandLineArgs;
        private string _installationPath;
        private ECanceledBy _canceledBy;
        private BootstrapHandler StatusSummarizerHelper;
        private InstallationPlanner PlannerHelper;
        private PackageExecutor ExecutorHelper;
        private PackageDetector DetectorHelper;

        private bool _perMachine;
        private IArgument _argumentHelper;
        private string _name;
        private EActionMode _mode;
        private IBAModel _burn;
        private Version _version;

        /// <summary>
        /// Each event has its own lock object, so adding or removing handlers on one event never
        /// waits on another.
        /// </summary>
        private object _startAppliedEvent = new object();
        private event StartApplyingEventHandler _startApplyingEvent;
        event StartApplyingEventHandler IBundle.StartApplyingEvent
        {
            add { lock (_startAppliedEvent) { _startApplyingEvent += value; } }
            remove { lock (_startAppliedEvent) { _startApplyingEvent -= value; } }
        }

        protected virtual void OnStartApplying(StartApplyingEventArgs e)
        {
            // The delegate is read once through ?. so a handler removed at the same time does not
            // cause a null call.
            _startApplyingEvent?.Invoke(e);
        }

        private object _installBeginEvent = new object();
        private event InstallationBeginEventHandler _installationBeginEvent;
        event InstallationBeginEventHandler IBundle.InstallationBeginEvent
        {
            add { lock (_installBeginEvent) { _installationBeginEvent += value; } }
            remove { lock (_installBeginEvent) { _installationBeginEvent -= value; } }
        }

        protected virtual void OnInstallationBegin(InstallationBeginEventArgs e)
        {
            _installationBeginEvent?.Invoke(e);
        }

        private object _installCompleteEvent = new object();
        private event InstallationCompleteEventHandler _installationCompleteEvent;
        event InstallationCompleteEventHandler IBundle.InstallationCompleteEvent
        {
            add { lock (_installCompleteEvent) { _installationCompleteEvent += value; } }
            remove { lock (_installCompleteEvent) { _installationCompleteEvent -= value; } }
        }

        protected virtual void OnInstallationComplete()
        {
            _installationCompleteEvent?.Invoke(new InstallationCompleteEventArgs());
        }

        private object _errorEvent = new object();
        private event BundleErrorEventHandler _errorEvent_;
        event BundleErrorEventHandler IBundle.BundleErrorEvent
        {
            add { lock (_errorEvent) { _errorEvent_ += value; } }
            remove { lock (_errorEvent) { _errorEvent_ -= value; } }
        }

        protected virtual void OnBundleError(BundleErrorEventArgs e)
        {
            _errorEvent_?.Invoke(e);
        }

        private object _userCancelEvent = new object();
        private event UserCancelEventHandler _userCancel;
        event UserCancelEventHandler IBundle.UserCancelEvent
        {
            add { lock (_userCancelEvent) { _userCancel += value; } }
            remove { lock (_userCancelEvent) { _userCancel -= value; } }
        }

        protected virtual void OnUserCancel(UserCancelEventArgs e)
        {
            _userCancel?.Invoke(e);
        }

        private object _jobDoneEvent = new object();
        private event JobDoneEventHandler _jobDoneEvent_;
        event JobDoneEventHandler IBundle.JobDoneEvent
        {
            add { lock (_jobDoneEvent) { _jobDoneEvent_ += value; } }
            remove { lock (_jobDoneEvent) { _jobDoneEvent_ -= value; } }
        }

        protected virtual void OnJobDone(JobDoneEventArgs e)
        {
            _jobDoneEvent_?.Invoke(e);
        }


        private object _installationFailedEvent = new object();
        private event InstallationFailedEventHandler _installationFailedHandler;
        event InstallationFailedEventHandler IBundle.InstallationFailedEvent
        {
            add { lock (_installationFailedEvent) { _installationFailedHandler += value; } }
            remove { lock (_installationFailedEvent) { _installationFailedHandler -= value; } }
        }

        protected virtual void OnInstallationFailed(InstallationFailedEventArgs e)
        {
            _installationFailedHandler?.Invoke(e);
        }



        /// <summary>
        /// This event is generated when user or the bundle is canceled the bootstrapper engine
        /// </summary>
        private event ItemChangedHandler _cancelEvent;

        public BundleController(IBAModel model, 
                        IDetector detector,
                        IPlanner planner, 
                        IExecutor executer, 
                        IStatusSummarizer summarizer)
        {
            // The order matters. SetupBundleProperty sets BAModel, _log and ArgumentHelper, which
            // RetrieveInstallationPath and LogCommandLineArgs depend on. The helpers must exist
            // before SetupSubscribes binds the cancel event to them.
            SetupBundleProperty(model);
            RetrieveInstallationPath();
            SetupHelperClasses(detector, planner, executer, summarizer);
            LogCommandLineArgs();


            SetupSubscribes();
            SubscribeBAModelEvents(model);
        }

        /// <summary>
        /// Get the FenleVik folder path
        /// </summary>
        public string FenleVikFolder { get { return ConfigValues.SecondValue; } }

        /// <summary>
        /// Get the installation location
        /// </summary>
        public string InstallationPath { get { return (string)BAModel.GetVariables(StringTable.CachedText3()); } }

        /// <summary>
        /// Get the path to documents folder
        /// </summary>
        public string DocumentationPath
        {
            get
            {
                // The separator is added only when the path does not already end with it, so the
                // path never gets a doubled separator.
                if (InstallationPath.EndsWith(StringTable.CachedText72()))
                {
                    return InstallationPath + AppInfo.TertiaryLabel;
                }
                else
                {
                    return InstallationPath + StringTable.CachedText72() + AppInfo.TertiaryLabel;
                }
            }
        }

        /// <summary>
        /// This property is TRUE if the installation scope is machine, FALSE if the scope is user.
        /// </summary>
        public bool PerMachine
        {
            get { return _perMachine; }
            private set { _perMachine = value; }
        }

        /// <summary>
        /// Represent the received arguments passed to the setup
        /// </summary>
        public IArgument ArgumentHelper
        {
            get { return _argumentHelper; }
            private set { _argumentHelper = value; }
        }

        /// <summary>
        /// Return the bundle name
        /// </summary>
        public string Name
        {
            get { return _name; }
            private set { _name = value; }
        }

        /// <summary>
        /// This object is used to summarize the status of all available packages in burn engine
        /// after Detect operation performed.
        /// </summary>
        public IStatusSummarizer StatusSummarizer { get { return StatusSummarizerHelper; } }

        /// <summary>
        /// This object is used to retrieve the installation status such as shortcut installation
        /// and repair.
        /// </summary>
        public IDetector Detector { get { return DetectorHelper; } }

        /// <summary>
        /// This object is used to calculate the what packages to install, reinstall, uninstall,
        /// patch or remove.
        /// </summary>
        public IPlanner Planner { get { return PlannerHelper; } }

        /// <summary>
        /// This object is used to execute the actions: install, uninstall, patch, removre.
        /// </summary>
        public IExecutor Executor { get { return ExecutorHelper; } }

        /// <summary>
        /// Get or Set the execute action
        /// </summary>
        public EActionMode Mode
        {
            get { return _mode; }
            private set { _mode = value; }
        }

        /// <summary>
        /// Get or Set the weapper native BA object
        /// </summary>
		public IBAModel BAModel
        {
            get { return _burn; }
            private set { _burn = value; }
        }

        /// <summary>
        /// This propery keeps bundle software version
        /// </summary>
        public Version Version
        {
            get { return _version; }
            private set { _version = value; }
        }

        /// <summary>
        /// This property returns TRUE if the installation successfully completed, FALSE if it
        /// failed, was canceled or has not completed yet.
        /// </summary>
        public bool InstallationSucceeded
        {
            get
            {
                // A missing result, meaning the apply has not completed, is reported as false.
                if (!_installationSucceeded.HasValue) return false;

                return _installationSucceeded.Value;
            }
        }

        /// <summary>
        /// This method is used to modify the setup installation path
        /// </summary>
        public void SetInstallationPath(string path)
        {
			BAModel.SetBurnVariable(StringTable.CachedText3(), path);
        }

        /// <summary>
        /// This method is used to log messages
        /// </summary>
        public void LogMessage(string message)
        {
            _log(message);            
        }

        /// <summary>
        /// This method generates detection execution based on detected environment. 
        /// </summary>
        public void Detect()
        {
            //Detected the actionabled packags
            DetectorHelper.RunDetection();

            //Specify the display to install shortcut as default
            SetPlannerProperty();

            //Calculate both available and compatible packages
            PlannerHelper.InitializeItems(Detector.AvailablePackagesDict.Values);
        }

        /// <summary>
        /// This method generates the required actions to bring the product software to desired
        /// state by setting the state of packages in burn engine.
        /// </summary>
        /// <param name="action">The desired action to take on the product software</param>
        public void Plan(EActionMode action)
        {
            Mode = action;

            // The planner gets the mode before the engine plans, so the planner sees the new mode
            // when the engine asks it for package states.
            PlannerHelper.SetActionMode(action);
            BAModel.Plan(action);
        }

        /// <summary>
        /// This method alert the bundle that user is canceled the setup
        /// </summary>
        /// <param name="cancelBy">Who canceled the setup</param>
        public void Cancel(ECanceledBy cancelBy)
        {
            // SetCanceledBy first notifies the planner and executor through the internal cancel
            // event, and only then are the views told about the cancel.
            SetCanceledBy(cancelBy);
            OnUserCancel(new UserCancelEventArgs());
        }

        /// <summary>
        /// This method is used to begin execute action on available packages to bring the software
        /// to desired state specified in plan function.
        /// </summary>
        public void Execute()
        {
            // The views are told that applying starts before the engine Apply call. The executor
            // model is fetched before applying as well.
            OnStartApplying(new StartApplyingEventArgs());
            ExecutorHelper.GetModel();
            BAModel.Apply();
        }

        /// <summary>
        /// This method signals the view that the operation is processed
        /// </summary>
        public void SignalDone()
        {
            // This sets success directly and bypasses SetInstallationSucceeded, so an earlier
            // false result is replaced with true.
            _installationSucceeded = true;
            OnJobDone(new JobDoneEventArgs());
        }

        /// <summary>
        /// This method launches the restart path stored in the bundle variables
        /// </summary>
        public void Restart()
        {
            string restartPath = (string)BAModel.GetVariables(AppInfo.ReadmeFileName);
            // When the bundle variable is missing or empty, nothing is launched.
            if (string.IsNullOrEmpty(restartPath) == false)
            {
                List<string> argument = new List<string>()
                {
                    AppInfo.DataFolderName,
                    AppInfo.ConfigFileName
                };

                StartProcess(restartPath, argument, false);
            }
        }

        /// <summary>
        /// This method launches the setup for each detected installed version
        /// </summary>
        public void UninstallOldUSB()
        {
            LogMessage(StringTable.CachedText137());
            // The legacy and current checks are independent, so both setups can be launched in one
            // call.
            if (RegistryHelper.HasLegacyKey())
            {
                AddSetupPathToResources(PackageVersions.LegacyVersion);
            }

            if (RegistryHelper.HasProductKey())
            {
                AddSetupPathToResources(PackageVersions.CurrentVersion);
            }
        }

        /// <summary>
        /// This method is used to call the WinPcap uninstaller found in the registry
        /// </summary>
        public void UninstallWinpcap()
        {
            string name = GetFolderNameByDisplayName(InstallRegistryPaths.NativeUninstallKeyPath);
            // When no uninstall entry is found, nothing is logged or launched.
            if (name == null) return;

            LogMessage(StringTable.CachedText138());
            StartProcess(name, new List<string>(), true);
        }

        /// <summary>
        /// This method is used to call the IVI shared components uninstaller
        /// </summary>
        public void UninstallIVISharedComponent()
        {
            string path = RegistryHelper.GetInstallLocation(InstallRegistryPaths.ProductName);
            // The last segment, starting at the last match, is passed as the argument. It is then
            // removed, together with its leading text, to leave the executable path.
            int lastSlashIndex = path.LastIndexOf(StringTable.CachedText139());
            string uninstall = path.Substring(lastSlashIndex);

            path = path.Replace(StringTable.CachedText140() + uninstall, string.Empty);

            LogMessage(StringTable.CachedText141());
            StartProcess(path, new List<string> { uninstall }, true);
        }

        public void LaunchFromSystem()
        {
            string path= RegistryHelper.FindInstallLocation();

            if(path != null)
            {
                // This uses the same split as UninstallIVISharedComponent. It runs only when the
                // registry gives a location.
                int lastSlashIndex = path.LastIndexOf(StringTable.CachedText139());
                string uninstall = path.Substring(lastSlashIndex);
                path = path.Replace(StringTable.CachedText140() + uninstall, string.Empty);

                List<string> arguments = new List<string>() { uninstall, AppInfo.DataFolderName, AppInfo.ConfigFileName };
                ProcessHelper.StartProcess(path, arguments, false);
            }
        }

        /// <summary>
        /// This methi returns true if new version is installed over old version 
        /// </summary>
        public bool IsRelationUpgrade()
        {
            return BAModel.IsRelationUpgrade();
        }

        /// <summary>
        /// This method is used to call a method via process helper class
        /// </summary>
        private void StartProcess(string path, IEnumerable<string> argument, bool elevated = false)
        {
            ProcessHelper.StartProcess(path, argument, elevated);
        }

        /// <summary>
        /// This method finalize the bundle status as canceled
        /// </summary>
        private void SetCanceledBy(ECanceledBy canceled)
        {
            _canceledBy = canceled;
            _canceled = true;
            OnMSIEngineCanceled();
        }

        /// <summary>
        /// This method returns the bundle status as canceled
        /// </summary>
        private bool CanceledByUser()
        {
            return _canceled;
        }

        /// <summary>
        /// This methods writes the argument passed to the program
        /// </summary>
        private void LogCommandLineArgs()
        {
            // The argument list is logged only when it is not empty. The action mode is always
            // logged.
            if (_commandLineArgs.Any())
            {
                _log(StringTable.CachedText142() + string.Join(StringTable.CachedText143(), _commandLineArgs));
            }

            _log($"{StringTable.CachedText144()}{Enum.GetName(typeof(EActionMode), ArgumentHelper.ActionMode)}");
        }

        private void SetupBundleProperty(IBAModel model)
        {
            Mode = EActionMode.None;
            _canceled = false;
            _installationSucceeded = default;
            _applyRestart = ApplyRestart.None;
            BAModel = model;
            _log = model.LogMessage;
            _commandLineArgs = model.GetCommandLineArgs();
            // The model must be a BootstrapperHost. Any other IBAModel gives null here, and the
            // GetApplication call throws.
            ArgumentHelper = new CommandLineArguments((model as BootstrapperHost).GetApplication().Command, _commandLineArgs);
            Version = model.GetVersion(AppInfo.HelpFileName);
        }

        /// <summary>
        /// Set installation shortcut to true
        /// </summary>
        private void SetPlannerProperty()
        {
            //If the installation is not present, we will set the desktop and program menu shortcuts as default
            if (Detector.State == EState.NotPresented)
            {
                PlannerHelper.InstallDesktopShortcut = true;
                PlannerHelper.InstallProgramMenuShortcut = true;
            }
            else
            {
                //If the software is already present, Desktop and programm shortcut should be retrieved
                PlannerHelper.InstallDesktopShortcut = Detector.IsDesktopShortcutInstalled();
                PlannerHelper.InstallProgramMenuShortcut = Detector.IsProgramMenuShortcutInstalled();
            }
        }

        /// <summary>
        /// This method retrieves from registry component value
        /// </summary>
        private void RetrieveInstallationPath()
        {
            // When no install path is found in the registry, the Program Files default is used.
            string path = RegistryHelper.FindNativeInstallPath();
            if (path != null)
            {
                SetInstallationPath(path);
            }
            else
            {
                SetInstallationPath(InstallRegistryPaths.ProgramFilesInstallPath);
            }
        }

        /// <summary>
        /// This method sets the installation has a success if the value is TRUE
        /// </summary>
        private void SetInstallationSucceeded(bool value)
        {
            // The first reported result is kept as is. After that, a stored true can be replaced
            // by any later value, but a stored false stays false. For example, false then true
            // leaves false, and true then false leaves false.
            if (!_installationSucceeded.HasValue)
            {
                _installationSucceeded = value;
            }
            else
            {
                bool current = _installationSucceeded.Value;
                bool trueValue = true;

                //A false value could not be overrided by a true value
                if (current == trueValue) _installationSucceeded = value;
            }
        }

        /// <summary>
        /// This useful method when the user canceled the setup and need of bundle resources clean up
        /// for setup termination.
        /// </summary>
        private void OnMSIEngineCanceled()
        {
            _cancelEvent?.Invoke(new CancelRequestedEventArgs(_canceledBy));
        }

        /// <summary>
        /// This method subscribes the planner and the executor to the canceled state
        /// </summary>
        private void SetupSubscribes()
        {
            // The planner is notified before the executor. Both handlers are built from the helper
            // instances, so this must run after SetupHelperClasses.
            _cancelEvent += new ItemChangedHandler(PlannerHelper.MarkComplete);
            _cancelEvent += new ItemChangedHandler(ExecutorHelper.MarkComplete);
        }

        /// <summary>
        /// Create helper class for detect, plan, execute and status job
        /// </summary>
        private void SetupHelperClasses(IDetector detector, IPlanner planner, IExecutor executer, IStatusSummarizer summarizer)
        {
            // The 'as' casts give null when a caller passes a different implementation of the
            // interface. The helper fields and the public Detector, Planner, Executor and
            // StatusSummarizer properties are then null.
            DetectorHelper = detector as PackageDetector;
            PlannerHelper = planner as InstallationPlanner;
            ExecutorHelper = executer as PackageExecutor;
            StatusSummarizerHelper = summarizer as BootstrapHandler;
        }


        /// <summary>
        /// Resolve the setup path for the given version and launch it
        /// </summary>
        private void AddSetupPathToResources(Version setupVersion)
        {
            string setupPath = string.Empty;
            string downloadPath = string.Empty;

            // The 64-bit check comes first. An OS that matches neither check throws, which stops
            // the launch for this version.
            if (OSArchitectureResolver.Isx64OS)
            {
                setupPath = StringTable.CachedText145();
                downloadPath = StringTable.CachedText79();
            }
            else if (OSArchitectureResolver.Isx86OS)
            {
                setupPath = StringTable.CachedText146();
                downloadPath = StringTable.CachedText78();
            }
            else throw new Exception(StringTable.CachedText147());

            string sourceFilePath = string.Format(StringTable.CachedText148(), setupVersion, downloadPath);
            // CodeBase is a URI string, so the combined path goes through Uri.LocalPath to become
            // a file path.
            string startPath = Path.GetDirectoryName(Assembly.GetCallingAssembly().CodeBase);

            string destinationFilePath = Path.GetFullPath(new Uri(Path.Combine(startPath, setupPath)).LocalPath);
            LogMessage(StringTable.CachedText149() + destinationFilePath);
            AddSetupPathToResources(sourceFilePath, startPath, destinationFilePath);
        }

        /// <summary>
        /// Launch the setup with the given source file
        /// </summary>
        private void AddSetupPathToResources(string sourceFilePath, string startPath, string destinationFilePath)
        {
            // Any failure while building the path or starting the process is logged with the
            // source path and not rethrown, so the remaining uninstall steps still run.
            try
            {
                string copyFrom = Path.GetFullPath(new Uri(Path.Combine(startPath, sourceFilePath)).LocalPath);
                IEnumerable<string> arguments = new List<string>()
                {
                    StringTable.CachedText150(),
                    copyFrom,
                    StringTable.CachedText151()
                };
                LogMessage(StringTable.CachedText152());
                StartProcess(destinationFilePath, arguments, true);
            }
            catch
            {
                LogMessage(StringTable.CachedText153() + sourceFilePath);
            }
        }

        /// <summary>
        /// Get the install location of an uninstall registry entry
        /// </summary>
        private string GetFolderNameByDisplayName(string displayName)
        {
            //64 bit software
            string subKeyPath = InstallRegistryPaths.UninstallKeyPath + displayName;
            Microsoft.Win32.RegistryKey adminKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(subKeyPath);
            var values = adminKey?.GetValueNames();

            // A missing key or a key with no values in the 64-bit uninstall area falls back to the
            // 32-bit area.
            if (values == null || values.Length == 0)
            {
                //try 32 bit software
                subKeyPath = InstallRegistryPaths.Wow64UninstallKeyPath + displayName;
                adminKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(subKeyPath);
                values = adminKey?.GetValueNames();
            }


            if (values != null)
            {
                foreach (var v in values)
                {
                    // The first value whose name matches is returned. Null means neither key has
                    // an install location.
                    if (v == InstallRegistryPaths.InstallLocationValueName)
                    {
                        return adminKey.GetValue(v).ToString();
                    }
                }
            }

            return null;
        }



        /// <summary>
        /// Subscribe to Windows Installer native events to bootstrapper
        /// </summary>
        private void SubscribeBAModelEvents(IBAModel model)
        {
            BootstrapperHost engineHelper = model as BootstrapperHost;

            engineHelper.GetApplication().ApplyBegin += new EventHandler<ApplyBeginEventArgs>(OnInstalationBegan);
            engineHelper.GetApplication().ApplyComplete += new EventHandler<ApplyCompleteEventArgs>(OnInstallationComplete);
            engineHelper.GetApplication().RestartRequired += new EventHandler<RestartRequiredEventArgs>(OnEngineRestartRequired);
            engineHelper.GetApplication().Error += new EventHandler<Microsoft.Tools.WindowsInstallerXml.Bootstrapper.ErrorEventArgs>(OnEngineErrorMessage);
        }

        //Burn Engine Events Subscriptions
        private void OnInstalationBegan(object sender, ApplyBeginEventArgs e)
        {
            // A cancel that arrives before the engine starts applying is turned into Result.Cancel
            // here, and InstallationBegin is not raised to the views.
            if (CanceledByUser())
            {
                e.Result = Result.Cancel;
                return;
            }

            OnInstallationBegin(new InstallationBeginEventArgs(Mode));
        }

        private void OnInstallationComplete(object sender, ApplyCompleteEventArgs e)
        {
            //Pass the status as exit code
            (BAModel as BootstrapperHost).SetExitCode(e.Status);

            // This overwrites any RestartRequired flag set earlier by OnEngineRestartRequired with
            // the restart value the engine reports at completion.
            _applyRestart = e.Restart;

            //Set Install has been sucessfully completed
            SetInstallationSucceeded(e.Status == 0 && !_canceled);

            OnInstallationComplete();
        }

        private void OnEngineRestartRequired(object sender, RestartRequiredEventArgs e)
        {
            if (e.Restart)
            {
                // Only a positive request is recorded. A false request never clears an earlier
                // one.
                _applyRestart = ApplyRestart.RestartRequired;
            }
        }

        private void OnEngineErrorMessage(object sender, Microsoft.Tools.WindowsInstallerXml.Bootstrapper.ErrorEventArgs e)
        {
            LogMessage(StringTable.CachedText155() + e.ErrorMessage);
            // Every engine error cancels the running operation and is treated as a failure, not as
            // a retry or ignore. SetCanceledBy below also marks the bundle canceled, so a later
            // ApplyBegin is refused.
            e.Result = Result.Cancel;
            // Only an elevation error is reported to the views as a source failure. The extra log
            // line is written just for that case.
            bool isBurnEngineSourceFailed = e.ErrorType == ErrorType.Elevate;
            if (isBurnEngineSourceFailed) LogMessage(StringTable.CachedText154());

            SetCanceledBy(ECanceledBy.Installer);
            OnInstallationFailed(new InstallationFailedEventArgs(isBurnEngineSourceFailed));
        }

    }
    
}
