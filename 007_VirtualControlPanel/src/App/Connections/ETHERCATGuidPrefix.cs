namespace App.Connections
{
    /// <summary>
    /// The EtherCAT driver opens a network adapter by its packet-capture device name: this prefix
    /// followed by the adapter Id (its GUID in braces).
    /// </summary>
    internal static class ETHERCATGuidPrefix
    {
        public const string prefix = @"\Device\NPF_";
    }
}
