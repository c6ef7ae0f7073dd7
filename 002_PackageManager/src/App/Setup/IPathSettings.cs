namespace App.Setup
{
    /// <summary>
    /// Path and title for a folder setting.
    /// </summary>
    internal interface IPathSettings
    {
        string Path { get; set; }
        string Title { get; set; }
        string ProductCode { get; set; }
    }
}
