using VirtualControlPanel.Communications.Interfaces;

namespace App.Connections
{
    /// <summary>
    /// A session the registry stores under a client key: one per link type, each implementing the
    /// IClient calls that the public clients forward by key.
    /// </summary>
    internal interface ClientSession : IClient
    {
    }
}
