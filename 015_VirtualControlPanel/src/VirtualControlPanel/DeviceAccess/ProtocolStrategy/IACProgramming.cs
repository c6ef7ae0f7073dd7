namespace VirtualControlPanel.DeviceAccess.ProtocolStrategy
{
    /// <summary>
    /// Programming of an AC product. Start-up refuses AC products (PowerSupplyAccess.Configurate
    /// throws NotSupportedException), so no programming implements it yet.
    /// </summary>
    public interface IACProgramming : IProgramming
    {
    }
}
