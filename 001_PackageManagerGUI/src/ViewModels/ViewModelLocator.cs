/*
 * Attaches a view model to each view that turns on the AutoWireViewModel attached property. The
 * change callback builds the view-model type name from the view's own type name, looks it up in
 * the view's assembly and has ContainerManager create the instance. An IBaseViewModel that is not
 * yet initialized is awaited first, a SubWindowBaseVM gets the view's close action, and only then
 * is the instance set as DataContext. Resolve and IsRegistered pass straight to the same
 * container.
 */
using System;
using System.Reflection;
using System.Windows;
using PackageManager.GUI.Delagets;
using PackageManager.GUI.ViewModels.Base;
using FenleVik.CoreHelpers.BootstrapCore;

namespace PackageManager.GUI.ViewModels;

public static class ViewModelLocator
{
    public static readonly DependencyProperty AutoWireViewModelProperty =
        DependencyProperty.RegisterAttached("AutoWireViewModel", typeof(bool), typeof(ViewModelLocator),
        new PropertyMetadata(false, OnAutoWireViewModelChanged));

    private static void LogMessage(string message)
    {
    }

    /// <summary>
    /// The callback runs on every change of the value and does not read e.NewValue, so setting the
    /// property back to false also wires a view model.
    /// </summary>
    public static async void OnAutoWireViewModelChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
        if (sender is FrameworkElement view)
        {
            var viewType = view.GetType();
            var viewModel = GetViewModel(viewType);

            if (viewModel != null)
            {
                if (viewModel is IBaseViewModel baseviewmodel)
                {
                    LogMessage($"Start initialize view model - {viewModel}");
                    try
                    {
                        if (!baseviewmodel.IsViewModelInitialized)
                        {
                            // The DataContext assignment below waits for this call to finish, so
                            // the view shows without bindings until initialization completes.
                            await baseviewmodel.InitializeViewModel();
                        }
                        LogMessage($"Succeeded to initialize view model - {viewModel}");
                    }
                    catch (Exception ex)
                    {
                        // A failed initialization is only traced; the view model is still attached
                        // to the view below.
                        LogMessage($"Failed to initialize view model - {viewModel}: {ex}");
                        System.Diagnostics.Trace.TraceError($"Failed to initialize view model - {viewModel}: {ex}");
                    }
                }

                if (viewModel is SubWindowBaseVM subWindow)
                {
                    // A view whose view model is a SubWindowBaseVM must be a ChildWindow, because
                    // its Close method is handed over so the view model can close its own window.
                    subWindow.SetCloseMethod((view as MahApps.Metro.SimpleChildWindow.ChildWindow).Close);
                }

                LogMessage($"Attach view model {viewModel} to its view {viewType.Name}");
                view.DataContext = viewModel;
            }
            else
            {
                var message = $"Can't resolve the current view model of the view - {viewType.Name}";
                LogMessage(message);

                // Because the method is async void, this exception goes to the current
                // synchronization context rather than back to the caller of SetValue.
                throw new Exception(message);
            }
        }
    }

    private static object GetViewModel(Type viewType)
    {
        // Example: PackageManager.GUI.Views.Eula.EulaView becomes
        // PackageManager.GUI.ViewModels.Eula.EulaView, and the lookup below appends Model to give
        // EulaViewModel.
        var viewModelName = viewType.FullName.Replace(".Views.", ".ViewModels.");
        var viewAssemblyName = viewType.GetTypeInfo().Assembly.FullName;
        var viewModelType = ResolveCommonViewModelType(viewModelName, viewAssemblyName);

        if (viewModelType != null)
        {
            return ResolveViewModel(viewModelType);
        }

        return null;
    }

    private static object ResolveViewModel(Type viewModelType)
    {
        return ContainerManager.Resolve(viewModelType);
    }

    private static Type ResolveCommonViewModelType(string viewName, string viewAssemblyName)
    {
        // Adding the assembly name limits the search to the view's assembly; Type.GetType returns
        // null instead of throwing when no such type exists.
        return Type.GetType(viewName + "Model, " + viewAssemblyName);
    }

    public static bool GetAutoWireViewModel(DependencyObject obj)
    {
        return (bool)obj.GetValue(AutoWireViewModelProperty);
    }

    public static void SetAutoWireViewModel(DependencyObject obj, bool value)
    {
        obj.SetValue(AutoWireViewModelProperty, value);
    }

    public static T Resolve<T>() where T : class
    {
        return ContainerManager.Resolve<T>();
    }

    public static bool IsRegistered<T>() where T : class
    {
        return ContainerManager.IsRegistered<T>();
    }
}
