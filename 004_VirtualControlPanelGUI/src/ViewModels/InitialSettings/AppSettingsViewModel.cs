using ControlzEx.Theming;
using MahApps.Metro.Controls;
using Prism.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VirtualControlPanel.CrossPlatform.AbstractInterfaces;
using VirtualControlPanel.CrossPlatform.Events.EventAggregator;
using VirtualControlPanel.CrossPlatform.Events.EventAggregator.EventArgs;
using VirtualControlPanel.GUI.Themes;
using VirtualControlPanel.GUI.ViewModels.Base;
using VirtualControlPanel.UserMessages;
using System.Windows.Media;
using BootstrapCore = FenleVik.CoreHelpers.BootstrapCore;
using FenleVik.CoreHelpers.UI;

namespace VirtualControlPanel.GUI.ViewModels.InitialSettings
{
    class AppSettingsViewModel : ConstantBaseViewModel
    {
        IAppPreferenceXml AppSetting;
        private Dictionary<string, Color> accentsColors;
        private Dictionary<string, Color> themesColors;

        /// <summary>
        /// Contructeur par défaut
        /// </summary>
        public AppSettingsViewModel()
        {

            var appSetting = BootstrapCore.ContainerManager.Resolve<IAppPreferenceXml>();
            this.AppSetting = appSetting;
        }

        /// <summary>
        /// Created lazily on first access and never reset, so entries persist for the lifetime of
        /// the view model.
        /// </summary>
        private Dictionary<string, Color> AccentColors
        {
            get
            {
                if (accentsColors == null)
                {
                    accentsColors = new Dictionary<string, Color>();
                }
                return accentsColors;
            }
        }

        private Dictionary<string, Color> ThemeColors
        {
            get
            {
                if (themesColors == null)
                {
                    themesColors = new Dictionary<string, Color>();
                }
                return themesColors;
            }
        }

        /// <summary>
        /// Initialisation des thèmes de couleurs sur l'IHM. L'appelle doit 
        /// être fait dans le thread graphique pour que sa soit correctement pris en compte.
        /// </summary>
        /// <param name="appSetting"></param>
        void InitializeThemeColors(IAppPreferenceXml appSetting)
        {
            // One entry per accent name, sorted by name; the first theme in each group supplies
            // the brush shown in the menu.
            AppAccents = ThemeManager.Current.Themes
                                            .GroupBy(x => x.ColorScheme)
                                            .OrderBy(a => a.Key)
                                            .Select(a => new AccentColorMenuData(a.Key, a.First().ShowcaseBrush))
                                            .ToList();
            // One entry per base scheme, keeping the order of ThemeManager; the brush is the theme
            // background resource, cast to SolidColorBrush further down.
            AppThemes = ThemeManager.Current.Themes
                                            .GroupBy(x => x.BaseColorScheme)
                                            .Select(x => x.First())
                                            .Select(a => new ThemeColorMenuData(a.BaseColorScheme, a.Resources["MahApps.Brushes.ThemeBackground"] as Brush ))
                                            .ToList();

            //Register all colors
            foreach (AccentColorMenuData accentColor in AppAccents)
            {
                // Throws if a colour-scheme name is already present, so this registration must run
                // only once per instance; a second call to InitializeThemeColors would fail here.
                AccentColors.Add(accentColor.Name, ((SolidColorBrush)accentColor.ColorBrush).Color);
            }
            foreach (ThemeColorMenuData themeColor in AppThemes)
            {
                ThemeColors.Add(themeColor.Name, ((SolidColorBrush)themeColor.ColorBrush).Color);
            }
            //Set the current theme and accent color
            SynchronizeDispatcher.BeginInvokeDispatcher(() =>
            {
                // FirstOrDefault returns null when the saved theme name matches no base colour
                // scheme, and the command call then throws; the saved value must be one of the
                // names listed in AppThemes.
                AppThemes.Where(theme => theme.Name == appSetting.GetThemeColor()).FirstOrDefault().ChangeThemeCommand.Execute(null);
                AppAccents.Where(theme => theme.Name == appSetting.GetAccentColor()).FirstOrDefault().ChangeAccentCommand.Execute(null);
                // The handler is attached only after the saved theme and accent are applied, so
                // restoring preferences at startup neither saves them again nor publishes through
                // OnThemeChange.
                ThemeManager.Current.ThemeChanged += OnThemeChange; 
            });
        }

        /// <summary>
        /// Envoyer les couleurs du thème actuel
        /// </summary>
        public void PublishThemeAndAccent()
        {
            // Both names come from DetectTheme, so they must exist as keys filled by
            // InitializeThemeColors, otherwise the dictionary lookup throws; calling this before
            // initialization also throws.
            string theme = GetCurrentThemeName();
            string accent = GetCurrentAccentName();
            PublishThemeChanged(ThemeColors[theme]);
            PublishAccentsChanged(AccentColors[accent]);
        }

        /// <summary>
        /// Récupère le nom de couleur du thème actuel
        /// </summary>
        /// <returns></returns>
        private string GetCurrentThemeName()
        {
            Theme themeActuel = ThemeManager.Current.DetectTheme();
            return themeActuel.BaseColorScheme;
        }

        /// <summary>
        /// Récupère le nom d'accent du thème actuel
        /// </summary>
        /// <returns></returns>
        private string GetCurrentAccentName()
        {
            Theme themeActuel = ThemeManager.Current.DetectTheme();
            return themeActuel.ColorScheme;
        }

        /// <summary>
        /// Sauvegarde la couleur et l'accent du thème actuel
        /// </summary>
        private void SaveThemeAndAccentSetting()
        {
            string theme = GetCurrentThemeName();
            string accent = GetCurrentAccentName();
            AppSetting.SetAccentColor(accent);
            AppSetting.SetThemeColor(theme);
        }

        /// <summary>
        /// Liste des couleurs d'accents supportées par le console logiciels
        /// </summary>
        public List<AccentColorMenuData> AppAccents { get; set; }

        /// <summary>
        /// Liste des thèmes supportés par le console logiciels
        /// </summary>
        public List<ThemeColorMenuData> AppThemes { get; set; }

        /// <summary>
        /// Envoi aux autres ViewModels la couleur du nouveau thème
        /// </summary>
        /// <param name="color"></param>
        private void PublishThemeChanged(Color color)
        {
            // Only the red, green and blue bytes are sent; alpha is dropped, so receivers always
            // get a three-byte array.
            EventsManager.Instance.eventHanlder.GetEvent<AppThemeChangedEvent>().Publish(new[] { color.R, color.G, color.B });
        }

        /// <summary>
        /// Envoi aux autres ViewModels l'accent de la couleur du nouveau thème
        /// </summary>
        /// <param name="color"></param>
        private void PublishAccentsChanged(Color color)
        {
            EventsManager.Instance.eventHanlder.GetEvent<AppAccentChangedEvent>().Publish(new[] { color.R, color.G, color.B });
        }

        /// <summary>
        /// Sauvegarde le thème et envoi aux autres ViewModels la couleur du nouveau thème
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnThemeChange(object sender, ThemeChangedEventArgs e)
        {
            // Saving before publishing keeps preferences current even if a subscriber throws while
            // handling the event.
            SaveThemeAndAccentSetting();
            PublishThemeAndAccent();
        }

        /// <summary>
        /// Rentre un sur changement de connexion
        /// </summary>
        /// <param name="e"></param>
        protected override void FireOnConnectionChange(ConnectionStatusEventArgs e)
        {
            // Resends the current colours on every connection change so the other view models
            // receive them again.
            PublishThemeAndAccent();
        }

        public async override Task InitializeViewModel()
        {
            await base.InitializeViewModel();
            // Runs after base initialization; it must happen on the graphic thread for the theme
            // to be applied.
            InitializeThemeColors(AppSetting);
        }
    }
}
