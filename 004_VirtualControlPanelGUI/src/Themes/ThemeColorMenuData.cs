/*
 * Menu entry for a base theme. Running its command applies the theme, then raises a static event
 * that every instance handles by clearing its own check state, and finally marks the clicked entry
 * checked. Raising the event before setting the flags keeps the clicked entry from clearing
 * itself.
 */
using System.Windows.Input;
using System.Windows.Media;
using FenleVik.WindowsHelpers;
using VirtualControlPanel.CrossPlatform.Events;

namespace VirtualControlPanel.GUI.Themes
{
    public class ThemeColorMenuData : BaseMenuData
    {
        private ICommand changeThemeCommand;

        public ThemeColorMenuData(string Name, Brush ColorBrush) : base(Name, ColorBrush)
        {
            // Each instance subscribes to the static event, and the event then holds a reference
            // to it.
            ThemeColorMenuData.ThemeChangedEvent += OnThemeChangedEvent;
        }


        public static event ThemeChangedEventHandler ThemeChangedEvent;

        protected virtual void FireThemeChangedEvent(ThemeChangedEvent e)
        {
            ThemeChangedEvent?.Invoke(this, e);
        }

        private void OnThemeChangedEvent(object sender, ThemeChangedEvent e)
        {
            IsChecked = false;
            IsCheckable = false;
        }

        public ICommand ChangeThemeCommand
        {
            get
            {
                if (changeThemeCommand == null)
                {
                    // Created once on first access and reused after that.
                    changeThemeCommand = new RelayCommand(ChangeThemeExecute);
                }

                return changeThemeCommand;
            }
        }

        private void ChangeThemeExecute(object sender)
        {
            ThemesResolver.SetThemeColor(Name);
            FireThemeChangedEvent(new ThemeChangedEvent(Name));
            IsChecked = true;
            IsCheckable = true;
        }
    }
}
