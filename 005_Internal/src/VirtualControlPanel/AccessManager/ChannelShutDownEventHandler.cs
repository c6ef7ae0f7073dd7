namespace VirtualControlPanel.AccessManager
{
    /// <summary>
    /// Called when the pool shuts down a forced channel whose keep-alive failed.
    /// </summary>
    public delegate void ChannelShutDownEventHandler(object sender, ChannelShutDownEventArgs e);
}
