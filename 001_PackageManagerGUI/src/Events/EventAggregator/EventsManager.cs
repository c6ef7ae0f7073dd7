/*
 * Process-wide holder of one Prism EventAggregator, created lazily the first time Instance is
 * read.
 */
using Prism.Events;

namespace PackageManager.GUI.Events.EventAggregator
{
  public sealed class EventsManager
  {
    #region Read-only members
    private static readonly object LockObj = new object();
    #endregion

    #region Members
    private static EventsManager instance = null;
    public IEventAggregator eventHanlder;
    #endregion

    #region Properties
    /// <summary>
    /// Every read takes the lock, and the aggregator is assigned inside it, so no caller can see an
    /// instance whose eventHanlder is still null.
    /// </summary>
    public static EventsManager Instance
    {
      get
      {
        lock (LockObj)
        {
          if (instance == null)
          {
            instance = new EventsManager();
            instance.eventHanlder = new Prism.Events.EventAggregator();
          }
        }

        return instance;
      }
    }
    #endregion

    #region Constructor
    /// <summary>
    /// The constructor is private, so Instance is the only way to get an EventsManager.
    /// </summary>
    private EventsManager() { }
    #endregion
  }
}
