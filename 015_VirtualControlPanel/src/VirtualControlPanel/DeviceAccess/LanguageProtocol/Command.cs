namespace VirtualControlPanel.DeviceAccess.LanguageProtocol;

using VirtualControlPanel.Products.Enums;
using DeviceProgramming;

/// <summary>
/// Command.
/// </summary>
public class Command : IProgramContent
{
    #region Field

    /// <summary>
    /// Command content.
    /// </summary>
    private string _Command;

    /// <summary>
    /// Post-delay.
    /// </summary>
    private readonly int _PostDelay;

    /// <summary>
    /// Predelay.
    /// </summary>
    private readonly int _PreDelay;

    /// <summary>
    /// Command language.
    /// </summary>
    private readonly ELanguage _CommandLanguage;

    #endregion Field

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="Command"/> class.
    /// </summary>
    /// <param name="content">The content.</param>
    /// <param name="postDelay">The post delay.</param>
    /// <param name="preDelay">The pre delay.</param>
    /// <param name="language">Command language.</param>
    public Command(string content, int postDelay, int preDelay, ELanguage language)
    {
        // Only the content can change later, through SetContent. The delays and the language are
        // readonly.
        this._Command = content;

        // Parameter order is content, post-delay, pre-delay, language. Fields are assigned in a
        // different order, and no assignment depends on another.
        this._PostDelay = postDelay;

        this._CommandLanguage = language;

        this._PreDelay = preDelay;
    }

    #endregion Constructor

    #region Method

    /// <summary>
    /// Gets the content.
    /// </summary>
    /// <returns>The content.</returns>
    public string GetContent()
    {
        return this._Command;
    }

    /// <summary>
    /// Sets the content.
    /// </summary>
    /// <param name="content">The content.</param>
    public void SetContent(string content)
    {
        // Replaces the content in place, so any holder of this instance, including a queued
        // message, sees the new text.
        this._Command = content;
    }

    /// <summary>
    /// Gets the post delay.
    /// </summary>
    /// <returns>The post delay.</returns>
    public int GetPostDelay()
    {
        return this._PostDelay;
    }

    /// <summary>
    /// Gets the pre delay.
    /// </summary>
    /// <returns>The pre delay.</returns>
    public int GetPreDelay()
    {
        return this._PreDelay;
    }

    /// <summary>
    /// Gets the language.
    /// </summary>
    /// <returns>The command language.</returns>
    public ELanguage GetLanguage()
    {
        return this._CommandLanguage;
    }

    #endregion Method
}
