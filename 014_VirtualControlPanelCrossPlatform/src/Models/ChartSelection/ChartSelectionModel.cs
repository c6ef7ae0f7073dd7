/*
 * Holds a bindable name and selection flag for one chart entry. Both setters raise a property
 * change on every assignment, even when the value is unchanged, and the constructor's assignments
 * raise them too.
 */
using VirtualControlPanel.CrossPlatform.Models.Base;
using VirtualControlPanel.Products.Enums;

namespace VirtualControlPanel.CrossPlatform.Models.ChartSelection
{
    public class ChartSelectionModel : BaseModel
    {
        public ChartSelectionModel(string name, bool state)
        {
            IsSelected = state;
            Name = name;
        }

        private string name;

        public string Name
        {
            get => name;
            set
            {
                name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        private bool isSelected;

        public bool IsSelected
        {
            get => isSelected;
            set
            {
                isSelected = value;
                OnPropertyChanged(nameof(IsSelected));
            }
        }
    }
}
