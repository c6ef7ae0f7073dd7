namespace VirtualControlPanel.CrossPlatform.Services.FriendlyLogger
{
    /// <summary>
    /// One entry of the friendly logger; readers tell the entries apart by their type.
    /// </summary>
    public interface IEntry
    {
    }
}
