namespace VirtualControlPanel.DeviceAccess.Models;

/// <summary>
/// Delay.
/// </summary>
public class Delay
{
    /// <summary>
    /// Pre delay time.
    /// </summary>
    private int _PreDelay;

    /// <summary>
    /// Post delay time.
    /// </summary>
    private int _PostDelay;



    /// <summary>
    /// Initializes a new instance of the <see cref="Delay"/> class.
    /// </summary>
    /// <param name="postDelay">The post delay.</param>
    /// <param name="preDely">The pre dely.</param>
    public Delay(int postDelay, int preDely)
    {
        // Arguments arrive post-delay first, then pre-delay. Swapping positional arguments
        // silently swaps the two delays.
        this.PreDelay = preDely;

        this.PostDelay = postDelay;
    }

    /// <summary>
    /// Gets the pre delay.
    /// </summary>
    /// <value>
    /// The pre delay.
    /// </value>
    public int PreDelay
    {
        get => _PreDelay;
        // The setters are private, so the delays cannot change after construction.
        private set => _PreDelay = value;
    }

    /// <summary>
    /// Gets the pos-delay.
    /// </summary>
    /// <value>
    /// The pos delay.
    /// </value>
    public int PostDelay
    {
        get => _PostDelay;
        private set => _PostDelay = value;
    }
}
