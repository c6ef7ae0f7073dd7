/*
 * Bindable display form of one register bit, exposing a name, an "On" or "Off" text and a color
 * name, each raising a change notification. SetState turns a bool into that text and picks the
 * cell's on-color only when the bit is on and an on-color was given, otherwise "Natural". The
 * parameterless constructor builds a placeholder cell showing "N/U" in the natural color.
 */
using VirtualControlPanel.CrossPlatform.Enums;
using VirtualControlPanel.CrossPlatform.Models.Base;

namespace VirtualControlPanel.CrossPlatform.Models.RegisterTree
{
    public class AddressDataModel : BaseModel
    {
        #region Constants
        private const string NaturalColor = "Natural";
        private const string On = "On";
        private const string Off = "Off";
        private const string NA = "N/U";
        #endregion
        #region Properties
        /// <summary>
        /// Stays null when the parameterless constructor is used, so such a cell cannot show an
        /// on-color.
        /// </summary>
        string OnColor;
        private string name;
        private string state;
        private string color;
        #endregion

        #region Constructors
        public AddressDataModel(string name, bool state, string color)
        {
            this.Name = name;
            this.OnColor = color;
            this.SetState(state);
        }

        public AddressDataModel()
        {
            this.Name = NA;
            this.State = NA;
            this.Color = NaturalColor;
        }
        #endregion Constructors
        public string Name { get => name; set { name = value; OnPropertyChanged("Name"); } }

        public void SetState(bool state)
        {
            State = state ? On : Off;
            if (OnColor != null & state)
            {
                Color = OnColor;
            }
            else
            {
                Color = NaturalColor;
            }
        }

        public string State { get => state; set { state = value; OnPropertyChanged("State"); } }

        public string Color { get => color; set { color = value; OnPropertyChanged("Color"); } }
    }
}
