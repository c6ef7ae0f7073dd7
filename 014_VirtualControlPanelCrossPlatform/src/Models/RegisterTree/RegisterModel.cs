/*
 * Bindable description of one register for display: a name, the color its cells use when on, and
 * an observable collection of AddressDataModel cells. The collection starts null and is replaced
 * whole through Cells, which raises a change notification.
 */
using System.Collections.ObjectModel;

using VirtualControlPanel.CrossPlatform.Models.Base;

namespace VirtualControlPanel.CrossPlatform.Models.RegisterTree
{
    public class RegisterModel : BaseModel
    {
        public RegisterModel(string name, string cellOnColor)
        {
            this.Name = name;
            this.cellOnColor = cellOnColor;
        }
        private string cellOnColor;
        private string name;
        private ObservableCollection<AddressDataModel> cells;

        public string CellOnColor { get => cellOnColor; }

        public string Name { get => name; set { name = value; OnPropertyChanged("Name"); } }

        public ObservableCollection<AddressDataModel> Cells { get => cells; set { cells = value; OnPropertyChanged("Cells"); } }
    }
}
