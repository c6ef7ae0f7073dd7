// Stand-in for ControlzEx.Theming: a theme is a base colour scheme (Light or Dark) with an accent
// colour scheme, and its resources. ThemeManager applies a theme by putting its resources into
// the application's merged dictionaries, replacing the theme it applied before.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace ControlzEx.Theming
{
    public class Theme
    {
        public Theme(string baseColorScheme, string colorScheme, Color backgroundColor, Color foregroundColor, Color accentColor)
        {
            BaseColorScheme = baseColorScheme;
            ColorScheme = colorScheme;
            ShowcaseBrush = Frozen(new SolidColorBrush(accentColor));
            Resources = new ResourceDictionary
            {
                ["MahApps.Brushes.ThemeBackground"] = Frozen(new SolidColorBrush(backgroundColor)),
                ["MahApps.Brushes.ThemeForeground"] = Frozen(new SolidColorBrush(foregroundColor)),
                ["AccentColorBrush"] = ShowcaseBrush
            };
        }

        public string BaseColorScheme { get; }

        public string ColorScheme { get; }

        public Brush ShowcaseBrush { get; }

        public ResourceDictionary Resources { get; }

        private static Brush Frozen(Brush brush)
        {
            brush.Freeze();
            return brush;
        }
    }

    public class ThemeChangedEventArgs : EventArgs
    {
    }

    public class ThemeManager
    {
        private static readonly Lazy<ThemeManager> current = new Lazy<ThemeManager>(() => new ThemeManager());

        private static readonly (string Name, Color Color)[] Accents =
        {
            ("Blue", Color.FromRgb(0x11, 0x6B, 0xC9)),
            ("Red", Color.FromRgb(0xD3, 0x2F, 0x2F)),
            ("Green", Color.FromRgb(0x38, 0x8E, 0x3C)),
            ("Orange", Color.FromRgb(0xF5, 0x7C, 0x00)),
            ("Purple", Color.FromRgb(0x7B, 0x1F, 0xA2)),
            ("Teal", Color.FromRgb(0x00, 0x89, 0x7B)),
            ("Steel", Color.FromRgb(0x60, 0x7D, 0x8B))
        };

        private readonly List<Theme> themes = new List<Theme>();
        private Theme applied;

        private ThemeManager()
        {
            foreach (var accent in Accents)
            {
                themes.Add(new Theme("Light", accent.Name, Colors.White, Colors.Black, accent.Color));
                themes.Add(new Theme("Dark", accent.Name, Color.FromRgb(0x25, 0x25, 0x25), Colors.White, accent.Color));
            }
            Themes = new ReadOnlyCollection<Theme>(themes);
        }

        public static ThemeManager Current => current.Value;

        public ReadOnlyCollection<Theme> Themes { get; }

        public event EventHandler<ThemeChangedEventArgs> ThemeChanged;

        /// <summary>
        /// The theme in force: the one applied last, or, before any was applied, the first theme
        /// (Light with the first accent), which is then applied so the application shows it.
        /// </summary>
        public Theme DetectTheme()
        {
            if (applied == null && Application.Current != null)
            {
                ChangeTheme(Application.Current, themes[0]);
            }
            return applied;
        }

        /// <summary>Keeps the accent and switches the base scheme; an unknown name changes nothing and returns null.</summary>
        public Theme ChangeThemeBaseColor(Application app, string baseColorScheme)
        {
            string colorScheme = (DetectTheme() ?? themes[0]).ColorScheme;
            return ChangeTheme(app, Find(baseColorScheme, colorScheme));
        }

        /// <summary>Keeps the base scheme and switches the accent; an unknown name changes nothing and returns null.</summary>
        public Theme ChangeThemeColorScheme(Application app, string colorScheme)
        {
            string baseColorScheme = (DetectTheme() ?? themes[0]).BaseColorScheme;
            return ChangeTheme(app, Find(baseColorScheme, colorScheme));
        }

        private Theme Find(string baseColorScheme, string colorScheme)
        {
            return themes.FirstOrDefault(t => string.Equals(t.BaseColorScheme, baseColorScheme, StringComparison.OrdinalIgnoreCase)
                                              && string.Equals(t.ColorScheme, colorScheme, StringComparison.OrdinalIgnoreCase));
        }

        private Theme ChangeTheme(Application app, Theme theme)
        {
            if (theme == null || app == null)
            {
                return null;
            }
            Theme old = applied;
            if (old != null)
            {
                app.Resources.MergedDictionaries.Remove(old.Resources);
            }
            app.Resources.MergedDictionaries.Add(theme.Resources);
            applied = theme;
            if (!ReferenceEquals(old, theme))
            {
                ThemeChanged?.Invoke(this, new ThemeChangedEventArgs());
            }
            return theme;
        }
    }
}
