/*
 * Holds one word in Characters, which only the constructor sets.
 */
namespace VirtualControlPanel.CrossPlatform.Models.AutoCompleteWords
{
    public class AutoWordModel
    {
        public AutoWordModel(string Characters)
        {
            this.Characters = Characters;
        }


        public string Characters { get; private set; }



    }
}
