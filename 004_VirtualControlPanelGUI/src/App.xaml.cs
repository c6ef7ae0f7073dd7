/*
 * Boots the WPF application in two stages. The static constructor runs first. It sets up logging
 * from the command-line arguments and takes a cross-process lock keyed by the assembly GUID so
 * only one copy keeps running. It also logs machine and process details, initializes
 * DispatcherHelper and sets en-US default cultures. The instance constructor then raises the
 * process priority, passes DispatcherHelper's invokers to SynchronizeDispatcher, attaches logging
 * to four unhandled-exception sources and lengthens tooltips. OnStartup registers container
 * constants and shows the main window either directly or through a splash screen callback. OnExit
 * releases the lock.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using VirtualControlPanel.CrossPlatform.AbstractInterfaces;
using VirtualControlPanel.GUI.Bootstrap;
using VirtualControlPanel.GUI.Enums;
using VirtualControlPanel.GUI.Helpers;
using FenleVik.Windows.Accessories.SplashScreen;
using FenleVik.CoreHelpers.BootstrapCore;
using FenleVik.CoreHelpers.Logger;
using FenleVik.CoreHelpers.UI;
using FenleVik.WindowsHelpers;

namespace VirtualControlPanel.GUI
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Cross-process lock created by LockSingleInstance in the static constructor and disposed
        /// in OnExit. It is static because it is created before any App instance exists.
        /// </summary>
        private static FenleVik.WindowsHelpers.SingleInstance.SingleGlobalInstance SingleInstance;

        /// <summary>
        /// Runs after the static constructor. Application.Current already refers to this object
        /// here because the base Application constructor has run, which WireUpGlobalExceptions
        /// relies on. InitializeVCPObjects reads DispatcherHelper.UIDispatcher, so it depends on
        /// InitializeVCPLibraries having run in the static constructor.
        /// </summary>
        public App()
        {
            SetGlobalAppProperties();
            InitializeVCPObjects();
            WireUpGlobalExceptions();
            InitializeWPFObjects();
        }

        /// <summary>
        /// Order matters here. Loggers come first so every later step can write to the log. The
        /// single-instance lock is taken before anything else, so a second copy exits before
        /// collecting data or touching libraries. The culture is set last, so CollectUserData
        /// records the culture the process started with.
        /// </summary>
        static App()
        {
            InitialLoggers();
            GUILogger.LogToFile("Create new app instance");

            LockSingleInstance();

            CollectUserData();

            InitializeVCPLibraries();

            InitializeApplicationCulture();
        }

        /// <summary>
        /// The base handler runs first. The lock is released afterwards, so a new instance can
        /// acquire it once this one is shutting down.
        /// </summary>
        protected override void OnExit(ExitEventArgs e)
        {
            base.OnExit(e);
            SingleInstance.Dispose();
        }

        /// <summary>
        /// Raises the Startup event.
        /// </summary>
        /// <param name="e">A <see cref="StartupEventArgs"/> that contains the event data.</param>
        protected override void OnStartup(StartupEventArgs e)
        {
            GUILogger.LogToFile("Startup internal application configuration");
            base.OnStartup(e);
            GUILogger.LogToFile("Startup application configuration started");
            // Runs after base.OnStartup, so Startup event subscribers have already been notified
            // when the window path is chosen.
            StartApplication();
        }

        /// <summary>
        /// Logs only and leaves e.Handled untouched, so the exception continues on its default
        /// path. Environment.StackTrace is the stack of this handler, not of the failing code,
        /// which is carried in e.Exception.
        /// </summary>
        private static void Current_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            GUILogger.Fatal(e.Exception);
            GUILogger.LogToFile(string.Format("StackTrace = {0}", Environment.StackTrace));
            GUILogger.LogToFile(string.Format("ExitCode = {0}", Environment.ExitCode));
        }

        /// <summary>
        /// Raised when a faulted task that nobody observed is collected. SetObserved is not called,
        /// so after logging the exception follows the runtime's default policy.
        /// </summary>
        private void TaskScheduler_UnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            GUILogger.Fatal(e.Exception);
            GUILogger.LogToFile(string.Format("StackTrace = {0}", Environment.StackTrace));
            GUILogger.LogToFile(string.Format("ExitCode = {0}", Environment.ExitCode));
        }

        /// <summary>
        /// ExceptionObject is typed as object and need not be an Exception. In that case its string
        /// form is wrapped in a new Exception so Fatal always receives one.
        /// </summary>
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            GUILogger.Fatal(e.ExceptionObject as Exception ?? new Exception(Convert.ToString(e.ExceptionObject)));
            GUILogger.LogToFile(string.Format("StackTrace = {0}", Environment.StackTrace));
            GUILogger.LogToFile(string.Format("ExitCode = {0}", Environment.ExitCode));
        }

        /// <summary>
        /// The Application-level DispatcherUnhandledException is driven by this same dispatcher, so
        /// one UI-thread exception can reach both handlers and be logged twice.
        /// </summary>
        private void Dispatcher_UnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            GUILogger.Fatal(e.Exception);
            GUILogger.LogToFile(string.Format("StackTrace = {0}", Environment.StackTrace));
            GUILogger.LogToFile(string.Format("ExitCode = {0}", Environment.ExitCode));
        }

        /// <summary>
        /// Covers UI-dispatcher exceptions at both the Application and Dispatcher level, exceptions
        /// on any thread via the AppDomain, and unobserved task faults.
        /// </summary>
        private void WireUpGlobalExceptions()
        {
            Current.DispatcherUnhandledException += Current_DispatcherUnhandledException;
            this.Dispatcher.UnhandledException += Dispatcher_UnhandledException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            TaskScheduler.UnobservedTaskException += TaskScheduler_UnobservedTaskException;
        }

        /// <summary>
        /// Requests the RealTime priority class and logs BasePriority before and after. For
        /// example, it logs 8 for Normal, then 24 if RealTime was granted. Without the needed
        /// privilege, Windows grants High instead and the second value reads 13.
        /// </summary>
        private static void SetGlobalAppProperties()
        {
            // Set process to realtime
            int basePriority = Process.GetCurrentProcess().BasePriority;
            GUILogger.LogToFile("Default process priority is " + basePriority);
            Process.GetCurrentProcess().PriorityClass = ProcessPriorityClass.RealTime;
            GUILogger.LogToFile("Change process priority to " + Enum.GetName(typeof(ProcessPriorityClass), ProcessPriorityClass.RealTime));
            Process.GetCurrentProcess().Refresh(); //Refresh so the priority class is applied
            basePriority = Process.GetCurrentProcess().BasePriority;
            GUILogger.LogToFile("Current process priority is " + basePriority);
        }

        /// <summary>
        /// Each probe that can fail, such as the registry, performance counters or identity, sits
        /// in its own try block. One failure is logged and the remaining data is still collected;
        /// the plain Environment reads are unguarded.
        /// </summary>
        private static void CollectUserData()
        {
            GUILogger.LogToFile("******************Start collecting user data******************");

            GUILogger.LogToFile(string.Format("CurrentDirectory = {0}", Environment.CurrentDirectory));
            GUILogger.LogToFile(string.Format("LocalApplicationData Path = {0}", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)));
            GUILogger.LogToFile(string.Format("CommandLine = {0}", Environment.CommandLine));
            GUILogger.LogToFile(string.Format("HasShutdownStarted = {0}", Environment.HasShutdownStarted));
            GUILogger.LogToFile(string.Format("Is64BitOperatingSystem = {0}", Environment.Is64BitOperatingSystem));
            GUILogger.LogToFile(string.Format("Is64BitProcess = {0}", Environment.Is64BitProcess));
            GUILogger.LogToFile(string.Format("OSVersion = {0}", Environment.OSVersion));
            GUILogger.LogToFile("Current Culture name: " + CultureInfo.CurrentCulture.EnglishName);
            GUILogger.LogToFile("Current UI Culture name: " + CultureInfo.CurrentUICulture.EnglishName);

            try
            {
                // Registry.GetValue returns null when the key itself is missing, so ToString
                // throws and the catch below logs it. A missing value only yields the empty
                // default.
                string releaseId = Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion", "ReleaseId", "").ToString();
                GUILogger.LogToFile(string.Format("ReleaseID  = {0}", releaseId));
            }
            catch(Exception ex)
            {
                GUILogger.LogToFile(ex, "Failed to read ReleaseID");
            }

            try
            {
                using (Process proc = Process.GetCurrentProcess())
                {
                    double memUsage = 0;
                    // Long division runs before the result is stored in the double, so fractions
                    // are dropped. For example, 157,286,400 private bytes becomes 150.
                    memUsage = proc.PrivateMemorySize64 / 1048576; //mem usage in MB
                    GUILogger.LogToFile(string.Format("Available RAM = {0}MB", memUsage));
                }
            }
            catch(Exception ex)
            {
                GUILogger.LogToFile(ex, "Failed Available RAM");
            }

            try
            {
                // The first NextValue of a rate counter such as "% Processor Time" has no earlier
                // sample to compare with and usually returns 0. The "Available MBytes" counter is
                // instantaneous and reads directly.
                PerformanceCounter cpuCounter = new PerformanceCounter("Processor", "% Processor Time", "_Total");
                PerformanceCounter availableMemoryCounter = new PerformanceCounter("Memory", "Available MBytes");
                GUILogger.LogToFile(string.Format("CPU usage in percentage {0}", cpuCounter.NextValue().ToString() + "%"));
                GUILogger.LogToFile(string.Format("CPU usage in size {0}", availableMemoryCounter.NextValue().ToString() + "MB"));
            }
            catch(Exception ex)
            {
                GUILogger.LogToFile(ex, "Failed to read CPU information");
            }

            try
            {
                // Reflects the current token: under UAC, an administrator account running without
                // elevation reports false.
                using (WindowsIdentity windowsIdentity = WindowsIdentity.GetCurrent())
                {
                    WindowsPrincipal windowsPrincipal = new WindowsPrincipal(windowsIdentity);
                    bool isAdmin = windowsPrincipal.IsInRole(WindowsBuiltInRole.Administrator);
                    GUILogger.LogToFile(string.Format("Is user administrator = {0}", isAdmin.ToString()));
                }
            }
            catch(Exception ex)
            {
                GUILogger.LogToFile(ex, "Failed to read user administration");
            }

            GUILogger.LogToFile(string.Format("MachineName = {0}", Environment.MachineName));
            GUILogger.LogToFile(string.Format("ProcessorCount = {0}", Environment.ProcessorCount));
            GUILogger.LogToFile(string.Format("SystemDirectory = {0}", Environment.SystemDirectory));
            GUILogger.LogToFile(string.Format("SystemPageSize = {0}", Environment.SystemPageSize));
            GUILogger.LogToFile(string.Format("UserDomainName = {0}", Environment.UserDomainName));
            GUILogger.LogToFile(string.Format("UserInteractive = {0}", Environment.UserInteractive));
            GUILogger.LogToFile(string.Format("UserName = {0}", Environment.UserName));
            GUILogger.LogToFile(string.Format("Version = {0}", Environment.Version));
            GUILogger.LogToFile(string.Format("WorkingSet = {0}", Environment.WorkingSet));
            GUILogger.LogToFile(string.Format("ExitCode = {0}", Environment.ExitCode));
            GUILogger.LogToFile(string.Format("CurrentCulture = {0}", CultureInfo.CurrentCulture));
            GUILogger.LogToFile(string.Format("CurrentManagedThreadId = {0}", Environment.CurrentManagedThreadId));
            // Arguments are joined with commas, so an argument containing a comma cannot be told
            // apart in the log.
            GUILogger.LogToFile(string.Format("CommandLineArgs = {0}", string.Join(",", ArgumentsHelper.GetAll())));
            GUILogger.LogToFile("******************End collecting data******************");
        }

        /// <summary>
        /// Takes the GUID from the assembly's GuidAttribute. If the attribute is missing,
        /// GetValue(0) throws, and the exception escapes the static constructor. Only
        /// AbandonedMutexException is treated as another running copy: the process ends with exit
        /// code 0 before any window is created. Any other exception propagates.
        /// </summary>
        private static void LockSingleInstance()
        {
            try
            {
                string appGuid = ((GuidAttribute)Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(GuidAttribute), false).GetValue(0)).Value;
                SingleInstance = new FenleVik.WindowsHelpers.SingleInstance.SingleGlobalInstance(appGuid, 1000, WindowsMessages.VCP_OPEN_ID);
                GUILogger.LogToFile("Locked the VCP to one instance");
            }
            catch (AbandonedMutexException)
            {
                GUILogger.LogToFile("Can't run more than one app instance.");
                Environment.Exit(0);
            }
        }



        /// <summary>
        /// Assigning MainWindow before Show makes the resolved window the application's main
        /// window, replacing the splash screen that StartWithoutATH assigned.
        /// </summary>
        private static void SetWindow(Window window)
        {
            Application.Current.MainWindow = window;
            Application.Current.MainWindow.Show();
        }

        /// <summary>
        /// Constant registrations must be in the container first, because both start paths resolve
        /// IMainWindow from ContainerManager. The SASOff argument selects the path without a splash
        /// screen.
        /// </summary>
        private void StartApplication()
        {
            ContainerManager.InitializeConstant(ResolveConstantContainer.GetConstantRegisters());

            if (ArgumentsHelper.IsArgAdded(EArgument.SASOff))
            {
                StartWithoutSPS();

            }
            else
            {
                StartWithoutATH();
            }
        }

        private void StartRegular()
        {
            IAppPreferenceXml appSetting = ContainerManager.Resolve<IAppPreferenceXml>();

            string authenticationKey = appSetting.GetAuthenticationKey();

            if (!string.IsNullOrEmpty(authenticationKey))
            {
                GUILogger.LogToFile("Start VCP with the stored public key");
            }

            Action<string> startFunc = (string AuthenticationKey) =>
            {
                IMainWindow mainWindow = ContainerManager.Resolve<IMainWindow>();

                if (!string.IsNullOrEmpty(AuthenticationKey) && !string.IsNullOrWhiteSpace(AuthenticationKey))
                {
                    appSetting.SetAuthenticationKey(AuthenticationKey);
                }

                GUILogger.LogToFile("Show VCP window");
                SetWindow((Window)mainWindow);
            };

            GUILogger.LogToFile("Initializing splash screen");
            MainWindow = new FenleVikSplashScreen(startFunc, authenticationKey);

            GUILogger.LogToFile("Start splash screen window");
            MainWindow.Show();
        }

        /// <summary>
        /// Resolves and shows the main window immediately, inside the startup call, with no splash
        /// screen.
        /// </summary>
        private void StartWithoutSPS()
        {
            GUILogger.LogToFile("Starting application without splash screen");
            IMainWindow mainWindow = ContainerManager.Resolve<IMainWindow>();
            GUILogger.LogToFile("Show VCP window");
            SetWindow((Window)mainWindow);
        }

        /// <summary>
        /// The main window is resolved only when the splash screen invokes the callback, not here.
        /// The callback ignores its string argument.
        /// </summary>
        private void StartWithoutATH()
        {
            GUILogger.LogToFile("Starting application without authentication");
            Action<string> StartFunc = (_) =>
            {
                IMainWindow mainWindow = ContainerManager.Resolve<IMainWindow>();
                SetWindow((Window)mainWindow);
            };

            GUILogger.LogToFile("Initializing splash screen");
            MainWindow = new FenleVikSplashScreen(StartFunc, false);
            GUILogger.LogToFile("Start splash screen window");
            MainWindow.Show();
        }

        /// <summary>
        /// Gives SynchronizeDispatcher delegates to DispatcherHelper's synchronous Invoke and to
        /// CheckBeginInvokeOnUI. Code that only knows SynchronizeDispatcher can then marshal work
        /// to the UI thread.
        /// </summary>
        private static void InitializeVCPObjects()
        {
            SynchronizeDispatcher.SetDispatcherHelperInvoke(DispatcherHelper.UIDispatcher.Invoke);
            SynchronizeDispatcher.SetDispatcherHelperBeginInvoke(DispatcherHelper.CheckBeginInvokeOnUI);
        }

        /// <summary>
        /// Overriding the metadata on DependencyObject changes the default for every element
        /// without an explicit ShowDuration. int.MaxValue milliseconds is about 24.8 days. A second
        /// override for the same type throws, and this runs once because App is constructed once.
        /// </summary>
        private static void InitializeWPFObjects()
        {
            // This will cause the tooltips to stay for long time.
            ToolTipService.ShowDurationProperty.OverrideMetadata(typeof(DependencyObject), new FrameworkPropertyMetadata(int.MaxValue));
        }

        /// <summary>
        /// The ActivityLog argument enables variable logging. File logging is then configured from
        /// the raw arguments. A failure is caught and logged with the intended path, and startup
        /// continues.
        /// </summary>
        private static void InitialLoggers()
        {
            if (ArgumentsHelper.IsArgAdded(EArgument.ActivityLog))
            {
                LoggerHelper.Log2VariableEnabled(true);
            }

            try
            {
                if (LoggerHelper.EnableLogFileOptions(ArgumentsHelper.Args))
                {
                    GUILogger.LogToFile("Logger file created and configured");
                }
            }
            catch (Exception ex)
            {
                GUILogger.LogToFile(ex, "Failed to create log file at: " + LoggerHelper.GetLog2FilePath());
            }
        }

        /// <summary>
        /// A failure is logged and swallowed, so startup goes on even though later code, such as
        /// InitializeVCPObjects, reads DispatcherHelper.UIDispatcher.
        /// </summary>
        private static void InitializeVCPLibraries()
        {
            try
            {
                DispatcherHelper.Initialize();
                GUILogger.LogToFile("Initialize DispatcherHelper successfully");
            }
            catch (Exception ex)
            {
                GUILogger.LogToFile(ex, "Failed to initialize DispatcherHelper");
            }
        }

        /// <summary>
        /// Both cultures are en-US, but the UI culture gets a fresh NumberFormatInfo, which is
        /// culture-independent. Its currency symbol, for example, is "¤" rather than "$".
        /// </summary>
        private static void InitializeApplicationCulture()
        {
            try
            {
                // Keep the culture English for number formats.
                var customCulture = new CultureInfo("en-US");

                var customUICulture = new CultureInfo("en-US")
                {
                    NumberFormat = new NumberFormatInfo()
                };

                GUILogger.LogToFile("Try to setting default thread culture to: " + customCulture.EnglishName);
                GUILogger.LogToFile("Try to setting default UI thread culture to: " + customUICulture.EnglishName);

                // These defaults apply to threads that have no culture set explicitly. The reads
                // that follow log what the current thread reports after the change.
                CultureInfo.DefaultThreadCurrentCulture = customCulture;
                CultureInfo.DefaultThreadCurrentUICulture = customUICulture;

                GUILogger.LogToFile("Current Culture name: " + CultureInfo.CurrentCulture.EnglishName);
                GUILogger.LogToFile("Current Culture name: " + CultureInfo.CurrentUICulture.EnglishName);
            }
            catch (Exception ex)
            {
                GUILogger.LogToFile(ex, "Failed to setting the culture.");
            }
        }
    }
}
