/*
 * Describes one register bit: its index, a label, the message reported when the bit switches on,
 * and a writable state that Register refreshes on each reading.
 */
namespace VirtualControlPanel.CrossPlatform.Models.RegisterTree
{
    public class AddressData
    {
        #region Constructors
        public AddressData(int index, string name, string errorMessage)
        {
            Index = index;
            Name = name;
            ErrorMessage = errorMessage;
        }
        #endregion
        public string ErrorMessage { get; private set; }
        public int Index { get; private set; }
        public string Name { get; private set; }
        public bool State { get; set; }
    }
}
