/*
 * Wraps the ControlzEx ThemeManager: it applies base themes and accents by name, lists them as
 * menu entries, and reports the active theme's names and RGB colors. Before any member runs, the
 * static constructor builds two name-to-color tables from the available themes. It also forwards
 * ThemeManager's theme change to its own static ThemeChanged event.
 */
using ControlzEx.Theming;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace VirtualControlPanel.GUI.Themes
{
    internal static class ThemesResolver
    {
        private static Dictionary<string, Color> accentsColors;
        private static Dictionary<string, Color> themesColors;

        static ThemesResolver()
        {
            // Starting with an empty handler lets OnThemeChange raise the event without a null
            // check.
            ThemeChanged = (a, e) =>
            {
            };

            InitializeThemeColors();

            ThemeManager.Current.ThemeChanged += OnThemeChange;
        }

        private static Dictionary<string, Color> AccentColors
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

        private static Dictionary<string, Color> ThemeColors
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
        /// The color lookups read these tables, so a scheme added to ThemeManager later has no
        /// entry. Every brush must be a SolidColorBrush for the casts to work. Both lists group by
        /// scheme name, so Add gets no duplicates. Building the theme entries creates
        /// ThemeColorMenuData objects, and each of them subscribes to that class's static event.
        /// </summary>
        private static void InitializeThemeColors()
        {
            foreach (var item in GetAccentColors())
            {
                AccentColors.Add(item.Name, ((SolidColorBrush)(item.ColorBrush)).Color);
            }
            foreach (var item in GetThemeColors())
            {
                ThemeColors.Add(item.Name, ((SolidColorBrush)(item.ColorBrush)).Color);
            }
        }

        public static void SetThemeColor(string Name)
        {
            // Changes only the base scheme, such as Light or Dark, and keeps the current accent.
            ThemeManager.Current.ChangeThemeBaseColor(Application.Current, Name);
        }

        public static void SetAccentColor(string Name)
        {
            ThemeManager.Current.ChangeThemeColorScheme(Application.Current, Name);
        }

        /// <summary>
        /// Gives one entry per accent scheme, sorted by name, using the showcase brush of the first
        /// matching theme. The query is deferred, so each enumeration creates new entries.
        /// </summary>
        public static IEnumerable<AccentColorMenuData> GetAccentColors()
        {
            return from a in ThemeManager.Current.Themes
                   group a by a.ColorScheme into grouping
                   orderby grouping.Key
                   select new AccentColorMenuData(grouping.Key, grouping.First().ShowcaseBrush);
        }

        /// <summary>
        /// Gives one entry per base scheme, in the order ThemeManager lists them, colored with that
        /// theme's background brush resource.
        /// </summary>
        public static IEnumerable<ThemeColorMenuData> GetThemeColors()
        {
            return from x in ThemeManager.Current.Themes
                   group x by x.BaseColorScheme into a
                   select a.First() into a
                   select new ThemeColorMenuData(a.BaseColorScheme, a.Resources["MahApps.Brushes.ThemeBackground"] as Brush);
        }

        /// <summary>
        /// Looks up the detected base scheme in the table and returns its red, green and blue bytes
        /// without alpha; white, for example, gives {255, 255, 255}. A scheme that is not in the
        /// table throws KeyNotFoundException.
        /// </summary>
        public static byte[] GetCurrentThemeColor()
        {
            var theme = ThemeManager.Current.DetectTheme();
            var thColor = ThemeColors[theme.BaseColorScheme];

            return new byte[] { thColor.R, thColor.G, thColor.B };
        }

        public static byte[] GetCurrentAccentColor()
        {
            var theme = ThemeManager.Current.DetectTheme();
            var thAccent = AccentColors[theme.ColorScheme];

            return new byte[] { thAccent.R, thAccent.G, thAccent.B };
        }

        public static string GetCurrentThemeName()
        {
            var theme = ThemeManager.Current.DetectTheme();
            return theme.BaseColorScheme;
        }

        public static string GetCurrentAccentName()
        {
            var theme = ThemeManager.Current.DetectTheme();
            return theme.ColorScheme;
        }

        public static event EventHandler ThemeChanged;

        private static void OnThemeChange(object sender, ThemeChangedEventArgs e)
        {
            // The sender is null because the event is static.
            ThemeChanged(null, EventArgs.Empty);
        }
    }
}
