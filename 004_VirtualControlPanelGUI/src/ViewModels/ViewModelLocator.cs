using System;
using System.Reflection;
using System.Windows;
using MahApps.Metro.SimpleChildWindow;

using VirtualControlPanel.GUI.Helpers;
using VirtualControlPanel.Products.Enums;
using VirtualControlPanel.GUI.ViewModels.Base;
using VirtualControlPanel.CrossPlatform.Delegates;
using System.Windows.Controls;
using System.Security.Policy;
using FenleVik.CoreHelpers.BootstrapCore;
using BootstrapCore = FenleVik.CoreHelpers.BootstrapCore;

namespace VirtualControlPanel.GUI.ViewModels
{
    public static class ViewModelLocator
    {
        #region Properties

        public static ELanguage? elanguage { get; set; }
        public static ESeries? eseries { get; set; }
        public static EInterface? Interface { get; set; }

        #endregion Properties

        #region Attached DP

        public static readonly DependencyProperty AutoWireViewModelProperty = DependencyProperty.RegisterAttached("AutoWireViewModel", typeof(bool), typeof(ViewModelLocator), new PropertyMetadata(false, OnAutoWireViewModelChanged));
        

        /// <summary>
        /// Runs when AutoWireViewModel changes on a view, including a change to false. It is async
        /// void, so anything thrown after the first await cannot be caught by the caller.
        /// </summary>
        public static async void OnAutoWireViewModelChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is FrameworkElement view)
            {
                // Figure out if the view is suppose to create its model automatically
                Type viewType = view.GetType();
                object dataContext = GetViewModel(viewType);

                // Resolve that model
                if(dataContext != null) 
                { 
                    IBaseViewModel viewModel = dataContext as IBaseViewModel;
                    if(viewModel != null) 
                    { 
                        // Initialize model
                        try
                        {
                            // The container may hand back an instance that is already set up, so
                            // initialization runs only once per view model. A failure is logged
                            // and the view model is still assigned.
                            if (!viewModel.IsViewModelInitialized)
                                await viewModel.InitializeViewModel();
                        }
                        catch
                        {
                            GUILogger.LogToFile($"Failed to initialize view model - {dataContext.ToString()}");
                        }
                    }
                    
                    SubWindowBaseViewModel subwindowViewModel = dataContext as SubWindowBaseViewModel;
                    if (subwindowViewModel != null)
                    {
                        // The as cast yields null if the view is not a ChildWindow, and the method
                        // group then throws NullReferenceException. Sub-window view models must
                        // therefore only be wired to ChildWindow views.
                        subwindowViewModel.SetCloseMethod((view as ChildWindow).Close);
                    }

                    // set it as the Data Context of the view
                    view.DataContext = dataContext;
                }
                else
                {
                    string errMessage = $"Can't resolve the current view model of the view - {viewType.Name}";
                    GUILogger.LogToFile(errMessage);
                    // Thrown from inside property-changed handling, so a view with no matching
                    // view model fails while it is being loaded.
                    throw new Exception(errMessage);
                }
            }
        }

        /// <summary>
        /// Lookup order: the common view model first, then series plus language, then language or
        /// interface alone. The first type found wins, and null is returned when none is found.
        /// </summary>
        private static object GetViewModel(Type viewType)
        {
            // Maps a view type to its view model name by namespace. For example, X.Views.MainView
            // becomes X.ViewModels.MainView, and "Model" is appended later.
            string viewName = viewType.FullName.Replace(".Views.", ".ViewModels.");
            var viewAssemblyName = viewType.GetTypeInfo().Assembly.FullName;

            // Check if we can resolve the view to one of the global view models
            Type viewModelType = ResolveCommonViewModelType(viewName, viewAssemblyName);
            // if so resolve and return it
            if (viewModelType != null)
            {
                return ResolveViewModel(viewModelType);
            }

            // eseries must be set before any screen that has no common view model is wired; a null
            // value throws InvalidOperationException from .Value.
            string seriesName = GetSeriesName(eseries.Value);
            string languageName;
            // SDOPDO falls back to the SCPI-named view models.
            if (elanguage == ELanguage.SDOPDO)
                languageName = Enum.GetName(typeof(ELanguage), ELanguage.SCPI);
            else
                languageName = Enum.GetName(typeof(ELanguage), elanguage);

            // Check if we can resolve the view to one of the series view models
            viewModelType = GetViewModelTypeDependSeriesAndLanguage(viewName, viewAssemblyName, seriesName, languageName);
            // if so resolve and return it
            if (viewModelType != null)
            {
                return ResolveViewModel(viewModelType);
            }

            // Only when Interface is Simulator does its name replace the language part of the type
            // name, so the fallback lookup then searches for "Simulator" plus the view name instead
            // of the language.
            if (Interface == EInterface.Simulator)
                languageName = Enum.GetName(typeof(EInterface), Interface);

            // check if we can resolve the view to one of the language view models
            viewModelType = GetViewModelTypeDependLanguage(viewName, viewAssemblyName, languageName);
            // if so resolve and return it
            if (viewModelType != null)
            {
                return ResolveViewModel(viewModelType);
            }

            return null;
        }

        #endregion Attached DP

        #region Private Methods

        /// <summary>
        /// GenesysPlusDC and GenesysPlusAC drop their DC or AC suffix, so both map to "GenesysPlus".
        /// Every other series uses its enum name unchanged.
        /// </summary>
        private static string GetSeriesName(ESeries series)
        {
            if (series == ESeries.GenesysPlusDC)
            {
                return Enum.GetName(typeof(ESeries), series).Replace("DC", string.Empty);
            }

            if (series == ESeries.GenesysPlusAC)
            {
                return Enum.GetName(typeof(ESeries), series).Replace("AC", string.Empty);
            }

            return Enum.GetName(typeof(ESeries), series);
        }

        private static object ResolveViewModel(Type viewModelType)
        {
            // The view model comes from the shared container, so its lifetime is set by how the
            // type was registered there.
            return BootstrapCore.ContainerManager.Resolve(viewModelType);
        }
        private static Type GetViewModelTypeDependSeriesAndLanguage(string viewName, string viewAssemblyName,
                                                                    string series, string language)
        {
            int lastComaIndex = viewName.LastIndexOf('.');
            string namespaceName = viewName.Substring(0, lastComaIndex);
            string typeName = viewName.Substring(lastComaIndex + 1, viewName.Length - (lastComaIndex + 1));

            // For series GenesysPlus, language SCPI and view MainView, this gives
            // "<ns>.GenesysPlus.GenesysPlusSCPIMainViewModel, <assembly>".
            string viewModelTypeName = $"{namespaceName}.{series}.{series}{language}{typeName}Model, {viewAssemblyName}";
            // Type.GetType returns null, without throwing, when the type is not in the named
            // assembly.
            return Type.GetType(viewModelTypeName);
        }

        private static Type GetViewModelTypeDependLanguage(string viewName, string viewAssemblyName, string language)
        {
            int lastComaIndex = viewName.LastIndexOf('.');
            string namespaceName = viewName.Substring(0, lastComaIndex);
            string typeName = viewName.Substring(lastComaIndex + 1, viewName.Length - (lastComaIndex + 1));

            // For language SCPI and view MainView, this gives "<ns>.SCPIMainViewModel,
            // <assembly>".
            string viewModelTypeName = $"{namespaceName}.{language}{typeName}Model, {viewAssemblyName}";
            return Type.GetType(viewModelTypeName);
        }

        private static Type ResolveCommonViewModelType(string viewName, string viewAssemblyName)
        {
            // The assembly-qualified name restricts the search to the view's own assembly.
            string viewModelName = viewName + "Model" + ", " + viewAssemblyName;

            return Type.GetType(viewModelName);
        }

        private static string AddSeriesIndication(string viewModelName)
        {
            ESeries series = eseries.Value;
            string seriesStr = string.Empty;

            switch (series)
            {
                case ESeries.Genesys:
                case ESeries.GenesysPlusDC:
                case ESeries.ZPlus:
                    seriesStr = "DC";
                    break;
                case ESeries.GenesysPlusAC:
                    seriesStr = "AC";
                    break;
            }

            // Inserts the series kind before the ViewModels segment. A series not listed in the
            // switch gives an empty kind and produces "..ViewModels.".
            return viewModelName.Replace(".ViewModels.", "." + seriesStr + ".ViewModels.");
        }

        #endregion Private Methods

        public static void SetAutoWireViewModel(DependencyObject obj, bool value)
        {
            obj.SetValue(AutoWireViewModelProperty, value);
        }
        public static bool GetAutoWireViewModel(DependencyObject obj)
        {
            return (bool)obj.GetValue(AutoWireViewModelProperty);
        }

        public static T Resolve<T>() where T : class => BootstrapCore.ContainerManager.Resolve<T>();
        public static bool IsRegistered<T>() where T : class => BootstrapCore.ContainerManager.IsRegistered<T>();
    }
}
