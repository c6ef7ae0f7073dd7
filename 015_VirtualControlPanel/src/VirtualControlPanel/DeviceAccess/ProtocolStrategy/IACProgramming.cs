namespace VirtualControlPanel.DeviceAccess.ProtocolStrategy
{
    /// <summary>
    /// Programming of an AC product. No programming implements it: ProtocolBehaviorResolver has no
    /// AC case, and PowerSupplyAccess.Configurate for AC throws NotSupportedException.
    /// </summary>
    public interface IACProgramming : IProgramming
    {
    }
}
