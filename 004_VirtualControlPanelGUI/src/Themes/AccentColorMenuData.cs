/*
 * Menu item data for one accent color. Running its command applies the accent by name and then
 * raises a static event that every instance subscribes to. Each instance unchecks itself when the
 * event fires, and the sender then re-checks itself, so at most one accent item stays checked.
 */
namespace VirtualControlPanel.GUI.Themes
{
    #region Using \ UsingStatic Directive
    using System.Windows.Input;
    using System.Windows.Media;
    using FenleVik.WindowsHelpers;
    using VirtualControlPanel.CrossPlatform.Events;
    using VirtualControlPanel.GUI.Themes;
    #endregion

    public class AccentColorMenuData : BaseMenuData
    {
        #region Constructors
        public AccentColorMenuData(string Name, Brush ColorBrush) : base(Name, ColorBrush)
        {
            AccentChangedEvent += OnAccentChangedEvent;
        }
        #endregion

        #region Events
        public static event AccentChangedEventHandler AccentChangedEvent;

        protected virtual void FireAccentChangedEvent(AccentChangedEvent e)
        {
            AccentChangedEvent?.Invoke(this, e);
        }

        /// <summary>
        /// Every instance runs this, the sender included, because the event is static and each
        /// constructor subscribes to it.
        /// </summary>
        private void OnAccentChangedEvent(object sender, AccentChangedEvent e)
        {
            IsChecked = false;
            IsCheckable = false;
        }
        #endregion

        #region Commands
        private ICommand changeAccentCommand;

        public ICommand ChangeAccentCommand
        {
            get { return changeAccentCommand ?? (changeAccentCommand = new RelayCommand(ChangeAccentExecute)); }
        }

        private void ChangeAccentExecute(object a)
        {
            ThemesResolver.SetAccentColor(Name);
            // The event must fire before the two lines below. The sender's own handler clears it
            // first, and only then is it re-checked; in the reverse order the chosen item would
            // end up unchecked too.
            FireAccentChangedEvent(new AccentChangedEvent(Name));
            IsChecked = true;
            IsCheckable = true;
        }
        #endregion
    }
}
