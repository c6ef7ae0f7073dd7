/*
 * Base class for color menu entries: it holds the display name, the check state and the brush.
 * Each time Name, IsChecked or IsCheckable is assigned, it raises a property change notification
 * named after that property, even when the value is unchanged. Entries start unchecked and not
 * checkable.
 */
using System.Windows.Media;
using FenleVik.CoreHelpers.UI;

namespace VirtualControlPanel.GUI.Themes

{
    public abstract class BaseMenuData : SynchronizeDispatcher
    {
        private string name;
        private bool isChecked;
        private bool isCheckable;

        public BaseMenuData(string Name, Brush ColorBrush)
        {
            this.Name = Name;
            this.IsChecked = false;
            this.IsCheckable = false;
            this.ColorBrush = ColorBrush;
        }

        public string Name
        {
            get => name;
            set
            {
                name = value;
                this.OnPropertyChanged("Name");
            }
        }

        public bool IsChecked
        {
            get => isChecked;
            set
            {
                isChecked = value;
                this.OnPropertyChanged("IsChecked");
            }
        }

        public bool IsCheckable
        {
            get => isCheckable;
            set
            {
                isCheckable = value;
                this.OnPropertyChanged("IsCheckable");
            }
        }

        /// <summary>
        /// A plain auto-property with no change notification, so bindings are not told when the
        /// brush is replaced.
        /// </summary>
        public Brush ColorBrush { get; set; }
    }
}
