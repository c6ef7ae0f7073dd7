// The entry class the Burn engine runs: the host loads this assembly (BootstrapperCore.config
// names it) and starts the class the BootstrapperApplication attribute names.
using System.Windows;
using System.Windows.Threading;
using FenleVik.CoreHelpers.BootstrapCore;
using FenleVik.CoreHelpers.UI;
using FenleVik.WindowsHelpers;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using PackageManager.GUI.ViewModels.Workspace;
using PackageManager.Installer.Bundles;
using PackageManager.Installer.Silent;

[assembly: BootstrapperApplication(typeof(PackageManager.GUI.CustomBA))]

namespace PackageManager.GUI
{
  public class CustomBA : BootstrapperApplication
  {
    /// <summary>
    /// The dispatcher of the installer's UI thread; shutting it down ends the run.
    /// </summary>
    public static Dispatcher Dispatcher { get; private set; }

    /// <summary>
    /// Registers the installer's classes, detects, then runs the silent operator for a silent
    /// command line or else shows the main window (the engine's owner window for Apply) until the
    /// application or its dispatcher is shut down, and quits the engine with the apply's exit code.
    /// </summary>
    protected override void Run()
    {
      // The view models reach the UI thread through DispatcherHelper and SynchronizeDispatcher.
      DispatcherHelper.Initialize();
      Dispatcher = DispatcherHelper.UIDispatcher;
      SynchronizeDispatcher.SetDispatcherHelperInvoke(DispatcherHelper.UIDispatcher.Invoke);
      SynchronizeDispatcher.SetDispatcherHelperBeginInvoke(DispatcherHelper.CheckBeginInvokeOnUI);
      ContainerManager.InitializeConstant(Bootstrap.ResolveConstantContainer.GetConstantRegisters(this));
      ContainerManager.InitializeDynamic(Bootstrap.ResolveDynamicContainer.GetDynamicRegisters());

      IBundle bundle = ContainerManager.Resolve<IBundle>();
      bundle.Detect();
      if (bundle.ArgumentHelper.SilentMode)
      {
        SilentOperatorFactory.CreateOperator(bundle)?.Start().Wait();
      }
      else
      {
        var application = new Application();
        IMainWindow window = ContainerManager.Resolve<IMainWindow>();
        ContainerManager.Resolve<WorkspaceViewModel>().InitializeWindow(window);
        window.Show();
        bundle.BAModel.SetWindowHandle((Window)window);
        window.PublishShowWindow();
        application.Run();
      }

      bundle.BAModel.Quit();
    }
  }
}
