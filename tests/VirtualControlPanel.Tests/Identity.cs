using System.Linq;
using VirtualControlPanel.Products.Products.AC;
using VirtualControlPanel.Products.Products.DC;

namespace VirtualControlPanel.Tests
{
    /// <summary>
    /// Builds identity answers at run time from 016's own values: the maker from its string table,
    /// the model from a product's model list.
    /// </summary>
    internal static class Identity
    {
        public static string Maker => Resources.StringTable.GetString6();

        /// <summary>
        /// The maker's other name, which 016 accepts as well and 006's identity probe looks for.
        /// </summary>
        public static string OtherMaker => Resources.StringTable.GetString7();

        public static string GenesysPlusDC(string voltage = "20", string current = "10", string firmware = "1.2", string maker = null)
        {
            return $"{maker ?? Maker},{GenesysPlusDCProduct.AllModels().First()}{voltage}-{current},SN1,{firmware}";
        }

        public static string GenesysPlusAC()
        {
            return $"{Maker},{new GenesysPlusACProduct().AllModels().First()}300-10,SN1,1.2";
        }
    }
}
